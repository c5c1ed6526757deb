using UnityEngine;

/// <summary>
/// Splits Tex into a grid of tiles and plays them as a looping water texture on two scrolling
/// materials.
/// </summary>
public class HTLiquidSpriteSheet : MonoBehaviour
{
    /// <summary>
    /// Horizontal index of the tile desired in the sprite sheet
    /// </summary>
    public int uvAnimationTileX = 8;

    /// <summary>
    /// Vertical index of the tile desired in the sprite sheet
    /// </summary>
    public int uvAnimationTileY = 8;

    /// <summary>
    /// Number of sprites in the sprite sheet
    /// </summary>
    public int spriteCount = 64;

    /// <summary>
    /// Number of frames per seconds 
    /// </summary>
    public int framesPerSecond = 26;

    private Texture2D[] _diffuseTexture;


    public Vector2 scrollSpeed;

    public Vector2 textureSize = new Vector2(1, 1);
    private float _startTime;

    private Vector2 currentOffset = new Vector2();

    public Material Mat;


    public Texture2D Tex;

    private Vector2 currentOffset2 = new Vector2();

    public Material Mat2;
    public Vector2 scrollSpeed2;
    public Vector2 textureSize2 = new Vector2(1, 1);



    private void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

	// Use this for initialization
	void Start ()
	{
        // Sized by spriteCount, while Update loops over tileX*tileY frames, so the two must agree
        // or the index goes out of range.
        _diffuseTexture = new Texture2D[spriteCount];

        InitSpriteTexture();

        _startTime = Time.time;
	}
    float index = 0;
	// Update is called once per frame
	void Update () 
	{
        // Returns early while the water root is missing or inactive, so both materials stay still
        // outside sea scenes.
        if (ConditionController.m_pIns == null || ConditionController.m_pIns.m_pWaterRoot == null || !ConditionController.m_pIns.m_pWaterRoot.activeSelf)
        {
            return;
        }

        //查表  每一个动画对应一帧 
        index = (Time.time - _startTime) * framesPerSecond;
        // For example at 26 fps with an 8×8 grid, 3 seconds gives frame 78 % 64 = 14.
        index = index % (uvAnimationTileX*uvAnimationTileY);

        Mat.SetTextureScale("_MainTex", textureSize);

        currentOffset += scrollSpeed*Time.deltaTime;
        Mat.SetTextureOffset("_MainTex", currentOffset);
        Mat.SetTexture("_MainTex", _diffuseTexture[(int)index]);


        Mat2.SetTextureScale("_MainTex", textureSize2);
        currentOffset2 += scrollSpeed2 * Time.deltaTime;
        Mat2.SetTextureOffset("_MainTex", currentOffset2);
        Mat2.SetTexture("_MainTex", _diffuseTexture[(int)index]);
    }

    public void InitSpriteTexture()
    {
        Texture2D texture = Tex;
        int unitWidth = texture.width/uvAnimationTileX;
        int unitHeight = texture.height/uvAnimationTileY;
        int count = 0;
        int i = 0;

        // Rows are read from the top of the texture down, because GetPixel puts y = 0 at the
        // bottom, so frame 0 is the top-left tile.
        for (int j = uvAnimationTileY - 1; j >= 0 && count < spriteCount; j--)
        {
            for (; i < uvAnimationTileX && count < spriteCount; i++, count++)
            {
                //抠取texture上相应的图片
                Color[] splitColors = new Color[unitWidth*unitHeight];
                for (int h = 0; h < unitWidth; h++)
                {
                    for (int l = 0; l < unitHeight; l++)
                    {
                        // Pixels are stored row by row, as SetPixels expects.
                        splitColors[l*unitWidth + h] = texture.GetPixel(unitWidth*i + h, unitHeight*j + l);
                    }
                }

                _diffuseTexture[count] = new Texture2D(unitWidth, unitHeight);
                _diffuseTexture[count].SetPixels(splitColors);
                _diffuseTexture[count].Apply();
            }
            i = 0;
        }
    }

}
