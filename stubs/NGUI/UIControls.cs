// Stand-in for NGUI's input controls UISlider, UICheckbox, UIButton and UIImageButton.
using UnityEngine;

public class UISlider : MonoBehaviour
{
	public float sliderValue = 1f;
}

public class UICheckbox : MonoBehaviour
{
	public bool isChecked;
}

public class UIButton : MonoBehaviour
{
}

public class UIImageButton : MonoBehaviour
{
	public string normalSprite;
	public string hoverSprite;
	public string pressedSprite;
	public bool isEnabled = true;
}
