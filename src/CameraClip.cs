/*
 * Builds an orthographic camera that renders no layers and only clears to black. Its viewport
 * covers the left tenth of the screen width at full height.
 */
using UnityEngine;

public class CameraClip : MonoBehaviour
{
    float m_width = 854f;
    float m_height = 640f;
    
    void Awake()
    {
        
    }
    
    Camera CreateCamera()
    {
        Camera cam = new GameObject("ClipCamera", typeof(Camera)).GetComponent<Camera>();
        
        
        cam.clearFlags = CameraClearFlags.SolidColor;
        cam.backgroundColor = new Color(0f, 0f, 0f);
        cam.cullingMask = 0;
        cam.nearClipPlane = 0.3f;
        cam.farClipPlane = 1000f;
        
        cam.orthographic = true;
        cam.orthographicSize = 100f;
        cam.rect = new Rect(0, 0, 0.1f, 1f);
        
        return cam;
    }
    
}
