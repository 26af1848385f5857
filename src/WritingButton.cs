/*
 * Opens the TextRegisterDialog through PanelManager when this object gets NGUI's OnClick message.
 */
using UnityEngine;

public class WritingButton : MonoBehaviour {

    void OnClick()
    {
        PanelManager.Instance.ShowDialog("TextRegisterDialog");
    }
}
