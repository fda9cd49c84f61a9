/*
 * Scrolls a renderer's main texture by setting its offset each frame to the elapsed time
 * multiplied by scrollSpeed.
 */
using UnityEngine;

public class MaterialOffsetChange : MonoBehaviour {
    
    public float scrollSpeed = 0.5f;
    public Renderer rend;
    public bool Xaxis;
    public bool Yaxis;
    public bool DownToTop;
    float Xoffset;
    float Yoffset;
    void Start()
    {
        rend = GetComponent<Renderer>();
    }

    void Update()
    {
        
        
        // With both axes on, the offset moves diagonally and DownToTop is ignored. With neither
        // on, the offsets stay at zero. At a scrollSpeed of 0.5 and 4 s elapsed, the offset is 2.
        if (Yaxis && Xaxis)
        {
            Xoffset = Time.time * scrollSpeed;
            Yoffset = Time.time * scrollSpeed;
        }
        else if (Xaxis)
        {
                Xoffset = Time.time * scrollSpeed;
        }
        else if (Yaxis)
        {
            if (DownToTop == true)
            {
                Yoffset = Time.time * scrollSpeed * (-1);
            }
            else
            {
                Yoffset = Time.time * scrollSpeed;
            }
            
        }
        
      // Reading material gives this renderer its own material instance, so other objects sharing
      // the original material do not scroll.
      rend.material.SetTextureOffset("_MainTex", new Vector2(Xoffset, Yoffset));
    }
}
