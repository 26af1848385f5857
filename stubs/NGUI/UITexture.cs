// Stand-in for NGUI's UITexture (a widget drawing its material's texture).
public class UITexture : UIWidget
{
}
