/*
 * Boss weapon that uses the inherited BossWeapon behaviour unchanged.
 */
using UnityEngine;

public class MasicBall : BossWeapon
{
  
}
