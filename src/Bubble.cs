/*
 * Boss weapon whose bounce plays a sound in BossWeapon's update.
 */
using UnityEngine;

public class Bubble : BossWeapon
{
  

}
