/*
 * Timed effect that shows the m_magnet object while enabled and widens the player's magnet
 * collider to m_magnetSize. OnEnable saves the previous size so that OnDisable can restore it.
 */
using UnityEngine;

public class PlayerEffectMagnet : TimeBasedController
{

		public GameObject m_magnet;
		private Vector3 m_magnetSize = new Vector3(800,800,100);
		/// <summary>
		/// Read in OnEnable before the size is overwritten, and written back in OnDisable.
		/// </summary>
		private Vector3 beforeMagnetSize;

		public override void Start ()
		{
				base.Start ();
		}

		public override void OnEnable ()
		{
				base.OnEnable ();

				//プレハブを配置
				m_magnet.SetActive (true);

				//プレイヤーの磁石の大きさを変更
				beforeMagnetSize = Player.Instance.m_magnetCollider.GetMagnetSize ();
				Player.Instance.m_magnetCollider.SetMagnetSize (m_magnetSize);

		}

		public override void OnDisable()
		{
				base.OnDisable();

				//プレハブを削除
				m_magnet.SetActive(false);

				// 磁石サイズを戻す
				Player.Instance.m_magnetCollider.SetMagnetSize(beforeMagnetSize);

		}

		public override void Update ()
		{
				base.Update ();
		}
}
