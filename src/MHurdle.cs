/*
 * An obstacle tile covers hurdles and walls: they crash into the player, can be broken, and under
 * magic items turn into coins or food. m_state, reset to None in Tile.OnEnable, lets each reaction
 * happen at most once per activation. A crash fires only from None, so an avoided or trodden
 * hurdle no longer hurts. Spawned pickups and debris are laid out by the current clip name
 * (hurdle0 to hurdle2, wall0 to wall2) around the collider centre. The hurdle named "JuGGuMi"
 * plays a sound when enabled and is the only one that can be trodden on.
 */
using UnityEngine;

public class MHurdle : Tile
{
    public override Tile.Type GetType()
    {
        return Tile.Type.Hurdle;
    }

    /// <summary>
    /// The player is told of the crash once per activation; later calls return at once.
    /// </summary>
    public override void OnCrash(Player player)
    {
        if (m_state != Tile.State.None)
        {
            return;
        }
        m_state = Tile.State.Crash;
        player.OnCrash(this);
    }

    public override void OnEnable()
    {
        base.OnEnable();
        if (gameObject.name == "JuGGuMi")
        {
            SoundManager.Instance.PlaySound("boss_04_atk3");
        }
    }

    /// <summary>
    /// A fixed amount, the same for every hurdle.
    /// </summary>
    public float GetDamage()
    {
        return 20;
    }

    /// <summary>
    /// Adds the BoxCollider's centre offset to the position, the same centre ChangeEat and
    /// MakeBrokenEffect build their layouts around.
    /// </summary>
    public override Vector3 GetCenter()
    {
        return transform.position + GetComponent<BoxCollider>().center;
    }

    public override bool IsCanTread()
    {
        if (gameObject.name == "JuGGuMi")
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Marking the hurdle avoided also stops OnCrash from firing afterwards.
    /// </summary>
    public override void OnAvoid()
    {
        if (m_state == Tile.State.Avoid)
        {
            return;
        }
        m_state = Tile.State.Avoid;
    }

    /// <summary>
    /// Runs once per activation: plays the trod clip, bounces the player through OnJuGGuMiJump and
    /// leaves dust. The hurdle stays active.
    /// </summary>
    public override void OnTread()
    {
        if (m_state == Tile.State.Trod)
        {
            return;
        }
        m_state = Tile.State.Trod;
        this.m_sprite.Play("trod");
        SoundManager.Instance.PlaySound("boss_04_atk4");
        Player.Instance.OnJuGGuMiJump();
        ObjectManager.Instance.MakeDustParticle(transform.position);
    }

    /// <summary>
    /// Replaces the hurdle with pickups from the given library and clip, each with an explosion,
    /// then deactivates it. Counts per clip: hurdle0 2, hurdle1 4, hurdle2 6, wall0 5, wall1 10,
    /// wall2 15. An unlisted clip spawns nothing but still removes the hurdle.
    /// </summary>
    private void ChangeEat(string aniName, string clipName)
    {
        if (m_sprite.CurrentClip.name == "hurdle0")
        {
            // hurdle0 gives a vertical pair at centre y -20 and +20.
            Vector3 _pos = transform.position + GetComponent<BoxCollider>().center;
            _pos.y -= 20;
            ObjectManager.Instance.GetGameObject(Tile.Type.Eat, aniName, clipName, _pos);
            ObjectManager.Instance.MakeExplosionParticle(_pos);
            _pos.y += 40;
            ObjectManager.Instance.GetGameObject(Tile.Type.Eat, aniName, clipName, _pos);
            ObjectManager.Instance.MakeExplosionParticle(_pos);
        }
        else if (m_sprite.CurrentClip.name == "hurdle1")
        {
            MakeEat(transform.position + GetComponent<BoxCollider>().center, 4, aniName, clipName);
        }
        else if (m_sprite.CurrentClip.name == "hurdle2")
        {
            // hurdle2 walks a 2 by 3 grid: up the left column at x -20 (y -20, +20, +60), then
            // down the right column at x +20 (y +60, +20, -20).
            Vector3 _pos = transform.position + GetComponent<BoxCollider>().center;
            _pos.x -= 20;
            _pos.y -= 20;
            ObjectManager.Instance.GetGameObject(Tile.Type.Eat, aniName, clipName, _pos);
            ObjectManager.Instance.MakeExplosionParticle(_pos);
            _pos.y += 40;
            ObjectManager.Instance.GetGameObject(Tile.Type.Eat, aniName, clipName, _pos);
            ObjectManager.Instance.MakeExplosionParticle(_pos);
            _pos.y += 40;
            ObjectManager.Instance.GetGameObject(Tile.Type.Eat, aniName, clipName, _pos);
            ObjectManager.Instance.MakeExplosionParticle(_pos);
            _pos.x += 40;
            ObjectManager.Instance.GetGameObject(Tile.Type.Eat, aniName, clipName, _pos);
            ObjectManager.Instance.MakeExplosionParticle(_pos);
            _pos.y -= 40;
            ObjectManager.Instance.GetGameObject(Tile.Type.Eat, aniName, clipName, _pos);
            ObjectManager.Instance.MakeExplosionParticle(_pos);
            _pos.y -= 40;
            ObjectManager.Instance.GetGameObject(Tile.Type.Eat, aniName, clipName, _pos);
            ObjectManager.Instance.MakeExplosionParticle(_pos);
        }
        else if (m_sprite.CurrentClip.name == "wall0")
        {
            MakeEat(transform.position + GetComponent<BoxCollider>().center, 5, aniName, clipName);
        }
        else if (m_sprite.CurrentClip.name == "wall1")
        {
            // wall1 stacks two five-item clusters 45 above and below the centre. wall2 places a
            // third cluster at the centre and spaces the outer two by 90.
            Vector3 _pos = transform.position + GetComponent<BoxCollider>().center;
            _pos.y += 45;
            MakeEat(_pos, 5, aniName, clipName);
            Vector3 _pos2 = transform.position + GetComponent<BoxCollider>().center;
            _pos2.y -= 45;
            MakeEat(_pos2, 5, aniName, clipName);
        }
        else if (m_sprite.CurrentClip.name == "wall2")
        {
            MakeEat(transform.position + GetComponent<BoxCollider>().center, 5, aniName, clipName);
            Vector3 _pos = transform.position + GetComponent<BoxCollider>().center;
            _pos.y += 45 * 2;
            MakeEat(_pos, 5, aniName, clipName);
            Vector3 _pos2 = transform.position + GetComponent<BoxCollider>().center;
            _pos2.y -= 45 * 2;
            MakeEat(_pos2, 5, aniName, clipName);
        }

        gameObject.SetActive(false);
    }

    public override void OnMagicFood()
    {
        // Magic food turns hurdles into food9, worth 246 in MEat.EatFood, and magic coin turns
        // them into silver coins, worth 1 each.
        ChangeEat("FoodAnimation", "food9");
    }

    public override void OnMagicCoin()
    {
        ChangeEat("CoinAnimation", "silver");
    }

    /// <summary>
    /// With count 5 this puts one item at the centre and recurses with 4; other counts spawn
    /// nothing. With count 4 it places a square at x and y offsets of ±20, going from bottom-left
    /// to bottom-right, top-right and top-left. center is a Vector3 struct passed by value, so
    /// these offsets never move the caller's vector.
    /// </summary>
    private void MakeEat(Vector3 center, int count, string aniName, string clipName)
    {
        if (count == 5)
        {
            ObjectManager.Instance.GetGameObject(Tile.Type.Eat, aniName, clipName, center);
            ObjectManager.Instance.MakeExplosionParticle(center);
            MakeEat(center, 4, aniName, clipName);
        }
        else if (count == 4)
        {
            center.y -= 20;
            center.x -= 20;
            ObjectManager.Instance.GetGameObject(Tile.Type.Eat, aniName, clipName, center);
            ObjectManager.Instance.MakeExplosionParticle(center);
            center.x += 40;
            ObjectManager.Instance.GetGameObject(Tile.Type.Eat, aniName, clipName, center);
            ObjectManager.Instance.MakeExplosionParticle(center);
            center.y += 40;
            ObjectManager.Instance.GetGameObject(Tile.Type.Eat, aniName, clipName, center);
            ObjectManager.Instance.MakeExplosionParticle(center);
            center.x -= 40;
            ObjectManager.Instance.GetGameObject(Tile.Type.Eat, aniName, clipName, center);
            ObjectManager.Instance.MakeExplosionParticle(center);
        }
    }

    /// <summary>
    /// Unlike Tile.OnBroken, which deactivates one frame later through a coroutine, this version
    /// shows debris and deactivates at once. Two sounds play: hurdle_broken here and broken in
    /// MakeBrokenEffect.
    /// </summary>
    public override void OnBroken()
    {
        if (m_state == Tile.State.Broken)
        {
            return;
        }
        m_state = Tile.State.Broken;
        SoundManager.Instance.PlaySound("hurdle_broken");
        MakeBrokenEffect();
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Debris follows the clip's height: one effect for hurdle0, hurdle1 and wall0, two at ±45 for
    /// hurdle2 and wall1, and three at 0 and ±90 for wall2.
    /// </summary>
    private void MakeBrokenEffect()
    {
        SoundManager.Instance.PlaySound("broken");
        if (m_sprite.CurrentClip.name == "hurdle0")
        {
            Vector3 _pos = transform.position + GetComponent<BoxCollider>().center;
            ObjectManager.Instance.MakeBrokenHurdleEffect(_pos);
        }
        else if (m_sprite.CurrentClip.name == "hurdle1")
        {
            Vector3 _pos = transform.position + GetComponent<BoxCollider>().center;
            ObjectManager.Instance.MakeBrokenHurdleEffect(_pos);
        }
        else if (m_sprite.CurrentClip.name == "hurdle2")
        {
            Vector3 _pos = transform.position + GetComponent<BoxCollider>().center;
            _pos.y -= 45;
            ObjectManager.Instance.MakeBrokenHurdleEffect(_pos);
            _pos.y += 90;
            ObjectManager.Instance.MakeBrokenHurdleEffect(_pos);
        }
        else if (m_sprite.CurrentClip.name == "wall0")
        {
            Vector3 _pos = transform.position + GetComponent<BoxCollider>().center;
            ObjectManager.Instance.MakeBrokenHurdleEffect(_pos);
        }
        else if (m_sprite.CurrentClip.name == "wall1")
        {
            Vector3 _pos = transform.position + GetComponent<BoxCollider>().center;
            _pos.y -= 45;
            ObjectManager.Instance.MakeBrokenHurdleEffect(_pos);
            _pos.y += 90;
            ObjectManager.Instance.MakeBrokenHurdleEffect(_pos);
        }
        else if (m_sprite.CurrentClip.name == "wall2")
        {
            Vector3 _pos = transform.position + GetComponent<BoxCollider>().center;
            ObjectManager.Instance.MakeBrokenHurdleEffect(_pos);
            _pos.y -= 90;
            ObjectManager.Instance.MakeBrokenHurdleEffect(_pos);
            _pos.y += 180;
            ObjectManager.Instance.MakeBrokenHurdleEffect(_pos);
        }
    }
}
