/*
 * Shows a picture loaded by URL on a UITexture. SetUrl stores the URL and gives the widget its own
 * copy of the template material. Each Update then asks PicturePool for the texture until one comes
 * back, assigns it, and toggles the GameObject off and on so the widget redraws.
 */
using UnityEngine;


public class DownloadImg : MonoBehaviour
{
    private string m_url = string.Empty;
    public Material tmpTexture;
    private Material m_texture;

    private bool isCompleteDownload = false;
    private bool m_needUpdate = false;
    private bool m_isSetTexture = false;

    void Start()
    {
    }

    void OnEnable()
    {
    }


    void InitTexture()
    {
        // This is a new material for each instance, so setting its mainTexture changes only this
        // widget and leaves tmpTexture as it is.
        m_texture = new Material(tmpTexture.shader);
        m_texture.CopyPropertiesFromMaterial(tmpTexture);
        GetComponent<UITexture>().material = m_texture;
    }

    void Awake()
    {

    }

    void OnDisable()
    {
    }

    void Update()
    {
        if (m_isSetTexture == false && m_url != string.Empty)
        {
            Texture2D tex = PicturePool.Instance.Load(m_url);
            if (tex != null)
            {
                m_isSetTexture = true;
                m_texture.mainTexture = tex;

                m_needUpdate = true;
                
            }
        }

        if (m_needUpdate == true)          //texture 바뀌면 활성화 이벤트 줘서 강제 업뎃 시키자.
        {
            gameObject.SetActive(false);
            gameObject.SetActive(true);
            m_needUpdate = false;
        }
    }

    void SetDefaultTexture()
    {
    }

    public void SetUrl(string url)
    {
        // The same URL returns early, so a repainted row keeps its loaded picture instead of
        // starting the load again.
        if (m_url == url)
        {
            return;
        }

        m_url = url;
        m_isSetTexture = false;
        InitTexture();
        m_needUpdate = true;
    }

}
