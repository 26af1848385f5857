/*
 * Keeps this object beside a target UILabel at m_distance from the label's left or right edge.
 * Each frame it works out that edge from the label's position, pivot, width and scale. It moves
 * this object's local x only when the edge has changed, and leaves y and z as they are.
 */
using UnityEngine;


public class RelativePositionTarget : MonoBehaviour {

    public enum Position {
        LEFT,
        TOP,
        RIGHT,
        BOTTOM,
    }

    public Position m_position;
    public float m_distance;
    public UILabel m_target;

    private Vector3 m_basePosition;

	// Use this for initialization
	void Start () 
    {
	}
	
	// Update is called once per frame
	void Update () {
	
        if (m_basePosition != GetBasePosition())
        {
            // 나, 혹은 타겟의 크기가 변경된 경우.
            m_basePosition = GetBasePosition();
            // The distance is added on either side. A placement on the left therefore needs a
            // negative value to move this object further left.
            transform.localPosition = new Vector3(m_basePosition.x + m_distance, transform.localPosition.y, transform.localPosition.z);
        }
	}

    public void SetPosition(Position position) {
        m_position = position;
    }

    public void SetDistance(float distance) {
        m_distance = distance;
    }

    private Vector3 GetBasePosition() {
        // TOP, BOTTOM and any other pivot leave the base at the origin, so this object then sits
        // at x equal to m_distance.
        Vector3 pos = new Vector3(0, 0, 0);

        // 좌측
        if (m_position == Position.LEFT) {
            if (m_target.pivot == UIWidget.Pivot.Left) {
                pos = m_target.transform.localPosition;
            }
            else if (m_target.pivot == UIWidget.Pivot.Right) {
                pos = m_target.transform.localPosition;
                // For a right pivot the left edge is the position minus width times scale. A label
                // at x 100 with width 40 and scale 1 has its left edge at 60.
                pos.x -= m_target.relativeSize.x * m_target.transform.localScale.x;
            }
            else if (m_target.pivot == UIWidget.Pivot.Center) {
                pos = m_target.transform.localPosition;
                // A centered label extends half its scaled width to each side of its position.
                pos.x -= m_target.relativeSize.x * m_target.transform.localScale.x * 0.5f;
            }
        }
        // 상단
        else if (m_position == Position.TOP) {

        }
        // 우측
        else if (m_position == Position.RIGHT) {
            if (m_target.pivot == UIWidget.Pivot.Left) {
                pos = m_target.transform.localPosition;
                // For a left pivot the right edge is the position plus the full scaled width.
                pos.x += m_target.relativeSize.x * m_target.transform.localScale.x;
            }
            else if (m_target.pivot == UIWidget.Pivot.Right) {
                pos = m_target.transform.localPosition;
            }
            else if (m_target.pivot == UIWidget.Pivot.Center) {
                pos = m_target.transform.localPosition;
                pos.x += m_target.relativeSize.x * m_target.transform.localScale.x * 0.5f;
            }
        }
        // 하단
        else if (m_position == Position.BOTTOM) {

        }
        return pos;
    }
}
