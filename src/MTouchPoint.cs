/*
 * A tutorial trigger tile that, on contact, tells the player's tutorial mover which point was
 * reached and then always deactivates itself.
 */
using UnityEngine;

public class MTouchPoint : Tile
{
    public override Tile.Type GetType()
    {
        return Tile.Type.TouchPoint;
    }

    public override void OnCrash(Player player)
    {
        if (gameObject.name.Contains("Jump"))
        {
            player.m_tutorialMove.OnJumpPoint();
        }
        else if (gameObject.name.Contains("UnSlide"))
        {
            player.m_tutorialMove.OnUnSlidePoint();
        }
        else if (gameObject.name.Contains("Slide"))
        {
            player.m_tutorialMove.OnSlidePoint();
        }
        gameObject.SetActive(false);
    }
}
