/*
 * Boss weapon whose ground break plays a sound in BossWeapon's update.
 */
using UnityEngine;

public class Clam : BossWeapon
{
 

}
