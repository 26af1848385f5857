/*
 * Shows a platform web view for a URL given to SetURL. It creates one WebViewObject on first use
 * and reuses it afterward. Loading registers a callback that logs messages from page scripts, adds
 * script so that clicks on the page send 'clicked' back, and sets margins scaled from an 854 by
 * 480 layout to the screen. When this component is disabled the view is hidden, not destroyed.
 */
using UnityEngine;
using System;

public class WebView : MonoBehaviour {

    string Url = null;

    static Action<string> gc;

    WebViewObject webViewObject;


    float m_width = 854;
    float m_height = 480;

    void LoadWebView() {

        

        // Without a URL nothing is created or shown.
        if (Url == null)
            return;
        
        if (webViewObject == null)
        {
            webViewObject = new GameObject("WebViewObject").AddComponent<WebViewObject>();
        }
            

        webViewObject.Init(
        (msg) =>
        {
            Debug.Log(string.Format("CallFromJS[{0}]", msg));
        });

        webViewObject.LoadURL(Url);

        webViewObject.SetVisibility(true);

        switch (Application.platform)
        {
            case RuntimePlatform.OSXEditor:
            case RuntimePlatform.OSXPlayer:
            case RuntimePlatform.IPhonePlayer:
                // On macOS and iOS this gives the page a Unity.call function. It passes a message
                // by briefly loading a unity: URL in an iframe, and the click script below calls
                // it.
                webViewObject.EvaluateJS(
                @"window.addEventListener('load', function() {" +
                    "\twindow.Unity = {" +
                        "\t\tcall:function(msg) {" +
                            "\t\t\tvar iframe = document.createElement('IFRAME');" +
                            "\t\t\tiframe.setAttribute('src', 'unity:' + msg);" +
                            "\t\t\tdocument.documentElement.appendChild(iframe);" +
                            "\t\t\tiframe.parentNode.removeChild(iframe);" +
                            "\t\t\tiframe = null;" +
                        "\t\t}" +
                     "\t}" +
                 "}, false);");
                break;
        }

        // Both scripts wait for the page's load event before they attach.
        webViewObject.EvaluateJS(@"window.addEventListener('load', function() {" +
            "\twindow.addEventListener('click', function() {" +
                "\t\tUnity.call('clicked');" +
            "\t}, false);" +
        @"}, false);");


        ReSetMargins();

    }

    public void SetURL(string url)
    {

        Url = url;
        LoadWebView();
    }

    private void ReSetMargins() {

        float screenWidth = Screen.width;
        float screenHeight = Screen.height;



        float screenRatio = screenWidth / screenHeight;
        float assetRatio = m_width / m_height;

        float xOffset = 0.0f;
        float yOffset = 0.0f;

        float left = 0.0f;
        float right = 0.0f;
        float upper = 0.0f;
        float bottom = 60f;

        // A wider screen gets side bars and a taller screen gets top and bottom bars. For example,
        // 1024x768 keeps a 1024 by about 576 area, with yOffset near 96.
        if (screenRatio > assetRatio)
        {
            float adjustWidth = (m_width / m_height )* screenHeight;
            xOffset = (screenWidth - adjustWidth) * 0.5f;
        }
        else if (screenRatio < assetRatio)
        {
            float adjustHeight = (m_height / m_width) * screenWidth;
            yOffset = (screenHeight - adjustHeight) * 0.5f;
        }

        
        // Each margin maps a value in 854x480 units into the fitted area and adds the bar. At
        // 1024x768 this gives 0 left, 96 top and about 168 bottom. The right margin is also
        // computed from left, so it gives the same value.
        webViewObject.SetMargins( (int)((left * (screenWidth - xOffset * 2f))/m_width + xOffset ),
                                (int)((upper * (screenHeight - yOffset * 2f))/m_height + yOffset ),
                                (int)((left * (screenWidth - xOffset * 2f)) / m_width + xOffset),
                                (int)((bottom * (screenHeight - yOffset * 2f)) / m_height + yOffset));

    }


    private void OnDisable()
    {
        if(webViewObject != null)
            webViewObject.SetVisibility(false);
    }

}
