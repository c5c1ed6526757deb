/*
 * Keeps a 3 by 3 block of water tiles centred on the camera by moving the far row or column to the
 * near side whenever the camera enters a new cell. The move methods shift tiles by three cell
 * widths and reorder m_GridArray so the layout stays fixed: indices 0-2 hold the highest-z row,
 * 6-8 the lowest, and the index rises with x within a row. ChangeWater snaps the block back to
 * cell 0,0 and picks a tile set by road type.
 */
using UnityEngine;

public class WaterBuild : MonoBehaviour {
    /// <summary>
    /// Holds the tile sets back to back, entries 0-8 first and 9-17 second, so the ROAD_HIGH case
    /// needs at least 18 entries.
    /// </summary>
    public GameObject[] m_GridObjSerilizationArray;
    private GameObject[] m_GridArray;
    private static readonly int WaterNumber = 3 * 3;
    public  float scrollSpeed = 0.5f;
    private int GRID_SIZE = 120;
    public Material m_WaterMat;
    /// <summary>
    /// Cell the block is centred on; both start at 0, so the tiles as placed are treated as centred
    /// on cell 0,0.
    /// </summary>
    int m_x ;
    int m_z;
	void Start () {
        m_GridArray = new GameObject[WaterNumber];
        for (int i = 0; i < WaterNumber; ++i)
        {
            m_GridArray[i] = m_GridObjSerilizationArray[i];
        }
	}
    public void ChangeWater()
    {
        // Undoes every shift so the current tiles return to cell 0,0 and m_x and m_z end at 0; the
        // next Update then moves the newly chosen set to the camera's cell.
        for (; m_z > 0; --m_z) Z_Move_Sub_One();
        for (; m_z < 0; ++m_z) Z_Move_Add_One();
        for (; m_x > 0; --m_x) X_Move_Sub_One();
        for (; m_x < 0; ++m_x) X_Move_Add_One();
        if (SceneBuilder.m_pIns.CurRoadType == RoadShapeType.ROAD_WALL)
        {
            for (int i = 0; i < WaterNumber; ++i)
            {
                m_GridArray[i] = m_GridObjSerilizationArray[i];
            }
        }
        else if (SceneBuilder.m_pIns.CurRoadType == RoadShapeType.ROAD_HIGH)
        {
            for (int i = 0; i < WaterNumber; ++i)
            {
                m_GridArray[i] = m_GridObjSerilizationArray[i + WaterNumber];
            }
        }
        else
        {
            for (int i = 0; i < WaterNumber; ++i)
            {
                m_GridArray[i] = m_GridObjSerilizationArray[i];
            }
        }
    }
    /// <summary>
    /// Scrolls the water texture along x by Time.time times scrollSpeed, giving an offset of 2
    /// after 4 seconds at 0.5.
    /// </summary>
    private void ProcessWaterMove()
    {
        float x = Time.time* scrollSpeed;
        m_WaterMat.mainTextureOffset = new Vector2(x, 0);
    }
	void Update () {
        Vector3 pos = Camera.main.transform.position;
        // Rounds to the nearest cell: add or subtract half a cell, then integer division truncates
        // toward zero, so x 170 gives 230/120 = 1, x -70 gives -130/120 = -1 and x 50 gives 0.
        int x = (int)(pos.x);
        if (x >= 0)
        {
            x += GRID_SIZE / 2;
        }
        else
        {
            x -= GRID_SIZE / 2;
        }
        
        int z = (int)(pos.z);
        if (z >= 0 )
        {
            z += GRID_SIZE / 2;
        }
        else
        {
            z -= GRID_SIZE / 2;
        }
        x /= GRID_SIZE;
        z /= GRID_SIZE;

        // One row or column move runs per cell crossed, so a jump of several cells runs the move
        // that many times.
        if (z > m_z)
        {
            for (int i = 0; i < z - m_z; ++i)
            {
                Z_Move_Add_One();
            }
        }
        else if (z < m_z)
        {
            for (int i = 0; i < m_z - z; ++i)
            {
                Z_Move_Sub_One();
            }
        }
        if (x > m_x)
        {
            for (int i = 0; i < x - m_x; ++i)
            {
                X_Move_Add_One();
            }
        }
        else if (x < m_x)
        {
            for (int i = 0; i < m_x - x; ++i)
            {
                X_Move_Sub_One();
            }
        }
        m_x = x;
        m_z = z;
	}
    /// <summary>
    /// Swaps only the array slots and leaves tile positions untouched.
    /// </summary>
    private void SwapGameObject(ref GameObject objA, ref GameObject objB)
    {
        GameObject objC = objA;
        objA = objB;
        objB = objC;
    }

    /// <summary>
    /// Moves the lowest-z row 6-8 ahead of the highest row, then rotates rows so A0..A8 becomes
    /// A6,A7,A8,A0,A1,A2,A3,A4,A5.
    /// </summary>
    private void Z_Move_Add_One()
    {
        m_GridArray[6].transform.position += new Vector3(0, 0, GRID_SIZE * 3);
        m_GridArray[7].transform.position += new Vector3(0, 0, GRID_SIZE * 3);
        m_GridArray[8].transform.position += new Vector3(0, 0, GRID_SIZE * 3);

        SwapGameObject(ref m_GridArray[0], ref m_GridArray[6]);
        SwapGameObject(ref m_GridArray[1], ref m_GridArray[7]);
        SwapGameObject(ref m_GridArray[2], ref m_GridArray[8]);

        SwapGameObject(ref m_GridArray[6], ref m_GridArray[3]);
        SwapGameObject(ref m_GridArray[7], ref m_GridArray[4]);
        SwapGameObject(ref m_GridArray[8], ref m_GridArray[5]);
    }
    /// <summary>
    /// Moves row 0-2 behind the block so it ends at 6-8, giving A3,A4,A5,A6,A7,A8,A0,A1,A2.
    /// </summary>
    private void Z_Move_Sub_One()
    {
        m_GridArray[0].transform.position -= new Vector3(0, 0, GRID_SIZE * 3);
        m_GridArray[1].transform.position -= new Vector3(0, 0, GRID_SIZE * 3);
        m_GridArray[2].transform.position -= new Vector3(0, 0, GRID_SIZE * 3);

        SwapGameObject(ref m_GridArray[0], ref m_GridArray[3]);
        SwapGameObject(ref m_GridArray[1], ref m_GridArray[4]);
        SwapGameObject(ref m_GridArray[2], ref m_GridArray[5]);

        SwapGameObject(ref m_GridArray[6], ref m_GridArray[3]);
        SwapGameObject(ref m_GridArray[7], ref m_GridArray[4]);
        SwapGameObject(ref m_GridArray[8], ref m_GridArray[5]);
    }

    /// <summary>
    /// Moves column 0,3,6 to the far +x side; the two swaps per row turn A0,A1,A2 into A1,A2,A0.
    /// </summary>
    private void X_Move_Add_One()
    {
        m_GridArray[0].transform.position += new Vector3(GRID_SIZE * 3, 0, 0);
        m_GridArray[3].transform.position += new Vector3(GRID_SIZE * 3, 0, 0);
        m_GridArray[6].transform.position += new Vector3(GRID_SIZE * 3, 0, 0);

        SwapGameObject(ref m_GridArray[0], ref m_GridArray[1]);
        SwapGameObject(ref m_GridArray[3], ref m_GridArray[4]);
        SwapGameObject(ref m_GridArray[6], ref m_GridArray[7]);

        SwapGameObject(ref m_GridArray[2], ref m_GridArray[1]);
        SwapGameObject(ref m_GridArray[5], ref m_GridArray[4]);
        SwapGameObject(ref m_GridArray[8], ref m_GridArray[7]);
    }

    /// <summary>
    /// Moves column 2,5,8 to the -x side; each row A0,A1,A2 becomes A2,A0,A1.
    /// </summary>
    private void X_Move_Sub_One()
    {
        m_GridArray[2].transform.position -= new Vector3(GRID_SIZE * 3, 0, 0);
        m_GridArray[5].transform.position -= new Vector3(GRID_SIZE * 3, 0, 0);
        m_GridArray[8].transform.position -= new Vector3(GRID_SIZE * 3, 0, 0);

        SwapGameObject(ref m_GridArray[2], ref m_GridArray[0]);
        SwapGameObject(ref m_GridArray[5], ref m_GridArray[3]);
        SwapGameObject(ref m_GridArray[8], ref m_GridArray[6]);

        SwapGameObject(ref m_GridArray[2], ref m_GridArray[1]);
        SwapGameObject(ref m_GridArray[5], ref m_GridArray[4]);
        SwapGameObject(ref m_GridArray[8], ref m_GridArray[7]);
    }
}
