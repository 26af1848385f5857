/*
 * Makes a layer a child of the main camera and scrolls it left each frame at a fraction of the
 * player's horizontal speed. Once it passes x = -1024 it jumps forward by 2048. On stage, boss,
 * new and tutorial maps it also follows the camera vertically, using the offset it had at Awake;
 * Middle scrolls at 0.1 of the speed, Near at 0.5, and Far and Nearst stay put. On the mini map
 * there is no vertical follow, and Middle, Near and Nearst scroll at 0.5, 1.0 and 1.5.
 */
using UnityEngine;

public class BackgroundMove : MonoBehaviour
{
	public enum BackgroundType
	{
		Far,
		Middle,
		Near,
		Nearst,
	}

	public BackgroundType m_type = BackgroundType.Far;
	private float m_positionY = 0;

	void Awake()
	{
		// Reparenting keeps the world position, so the y recorded next is later added to the
		// camera's y as a fixed offset.
		transform.parent = Camera.mainCamera.transform;
		m_positionY = transform.position.y;
	}

	void Start ()
	{
		switch (m_type)
		{
		case BackgroundType.Far:
			break;
		}
	}
	
	void Update ()
	{
		if (MapManager.Instance.m_currantMapType == MapManager.MapType.Stage ||
		    MapManager.Instance.m_currantMapType == MapManager.MapType.Boss ||
		    MapManager.Instance.m_currantMapType == MapManager.MapType.New ||
		    MapManager.Instance.m_currantMapType == MapManager.MapType.Tutorial) {
			Vector3 pos = transform.position;
			pos.y = Camera.mainCamera.transform.position.y + m_positionY;
			transform.position = pos;

			switch(m_type)
			{
			case BackgroundType.Far:
				break;
			case BackgroundType.Middle:
			{
				// Player speed times frame time gives this frame's distance, e.g. speed 300 at
				// 0.02 s times 0.1 moves 0.6 units.
				float speed = Player.Instance.GetMoveSpeedX() * Time.deltaTime * 0.1f;
				transform.Translate(new Vector3(-speed, 0, 0));
				if (transform.position.x < -1024)
				{ 	// 그림 절반 가량 가면 제자리로 옮기기
					// Jumping by 2048 after crossing -1024 keeps the layer within one span, e.g.
					// -1030 becomes 1018.
					transform.Translate(new Vector3(2048, 0, 0));
				}
				break;
			}
			case BackgroundType.Near:
			{
				float speed = Player.Instance.GetMoveSpeedX() * Time.deltaTime * 0.5f;
				transform.Translate(new Vector3(-speed, 0, 0));
				if (transform.position.x < -1024)
				{ 	// 그림 절반 가량 가면 제자리로 옮기기
					transform.Translate(new Vector3(2048, 0, 0));
				}
				break;
			}
			}
		}
		else if (MapManager.Instance.m_currantMapType == MapManager.MapType.Tutorial) 
		{
			Vector3 pos = transform.position;
			pos.y = Camera.mainCamera.transform.position.y;
			transform.position = pos;

			float moveX = Player.Instance.GetComponent<GameTutorial>().m_moveX;

			switch(m_type)
			{
			case BackgroundType.Far:
				break;
			case BackgroundType.Middle:
			{
				float speed = moveX * 0.1f;
				transform.Translate(new Vector3(-speed, 0, 0));
				if (transform.position.x < -1024)
				{ 	// 그림 절반 가량 가면 제자리로 옮기기
					transform.Translate(new Vector3(2048, 0, 0));
				}
				break;
			}
			case BackgroundType.Near:
			{
				float speed = moveX * 0.5f;
				transform.Translate(new Vector3(-speed, 0, 0));
				if (transform.position.x < -1024)
				{ 	// 그림 절반 가량 가면 제자리로 옮기기
					transform.Translate(new Vector3(2048, 0, 0));
				}
				break;
			}
			}
		}
		else if(MapManager.Instance.m_currantMapType == MapManager.MapType.Mini)
		{
			// Mini maps skip the vertical follow; Nearst scrolls only here, at three times the
			// rate of Middle.
			switch(m_type)
			{
			case BackgroundType.Far:
				break;
			case BackgroundType.Middle:
			{
				float speed = Player.Instance.GetMoveSpeedX() * Time.deltaTime * 0.5f;
				transform.Translate(new Vector3(-speed, 0, 0));
				if (transform.position.x < -1024)
				{ 	// 그림 절반 가량 가면 제자리로 옮기기
					transform.Translate(new Vector3(2048, 0, 0));
				}
				break;
			}
			case BackgroundType.Near:
			{
				float speed = Player.Instance.GetMoveSpeedX() * Time.deltaTime * 1.0f;
				transform.Translate(new Vector3(-speed, 0, 0));
				if (transform.position.x < -1024)
				{ 	// 그림 절반 가량 가면 제자리로 옮기기
					transform.Translate(new Vector3(2048, 0, 0));
				}
				break;
			}
			case BackgroundType.Nearst:
				float nearstSpeed = Player.Instance.GetMoveSpeedX() * Time.deltaTime * 1.5f;
				transform.Translate(new Vector3(-nearstSpeed, 0, 0));
				if (transform.position.x < -1024)
				{ 	// 그림 절반 가량 가면 제자리로 옮기기
					transform.Translate(new Vector3(2048, 0, 0));
				}
				break;
			}
		}
	}
}
