/*
 * Steps a material's main texture offset along Y in whole-frame jumps, giving a stepped scrolling
 * animation; Mat must be assigned.
 */
using UnityEngine;

public class RoadUVAnima : MonoBehaviour
{
    private float offsetX;
    private float offsetY;
    public Material Mat ;
    private float frame;
    public int scrollSpeed = 5;
    private int countX = 4;
    private int countY = 4;
    public Vector2 currentOffset = new Vector2(1,1);
    // Use this for initialization
    void Start()
    {
        Mat.mainTextureScale = currentOffset;
        
    }
    
    // Update is called once per frame
    void Update()
    {
        // At scrollSpeed 5 and a time of 1.3 s, frame is 6 and offsetY is 6/4 = 1.5.
        frame = Mathf.Floor(Time.time * scrollSpeed);
        offsetY = frame / countY;
        Mat.SetTextureOffset("_MainTex", new Vector2(offsetX, offsetY));
    }
}
