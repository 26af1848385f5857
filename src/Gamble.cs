/*
 * Runs a pick-one treasure screen. The first box tapped sends one present-result request to the
 * server, locks every box and plays a heart particle on the chosen box. A coroutine then waits for
 * both a fixed delay and the server reply, reveals an item on each box from the returned present
 * list, briefly lets a tap leave early, and then returns to the lobby on its own.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Gamble : MonoBehaviour {

    public bool m_isSendServer { get; protected set;}
    public bool m_isReceivedServer { get; protected set; }

    private GameObject m_selectBox;

    public List<GameObject> TreasureList;
    public List<GameObject> TreasureButtonList;

    /// <summary>
    /// Starts false so OnClick does nothing until the reveal has finished; only RemoveAllBox opens
    /// and closes this window.
    /// </summary>
    private bool m_isCanTouch = false;

	// Use this for initialization
	void Start () {
        m_isSendServer = false;
        m_isReceivedServer = false;
	}
	
	// Update is called once per frame
	void Update () {
	}

    void OnClick()
    {
        if (m_isCanTouch)
        {
            ApplicationManager.Instance.ChangeScene(ApplicationManager.SceneType.Lobby, null);
        }
    }

    public void OnOpenTreasure(GameObject treasureButton)
    {
        // Acts as a one-shot latch: only the first tap reaches the server, and later calls,
        // including taps on other boxes, do nothing.
        if (!m_isSendServer)
        {
            m_isSendServer = true;
            m_selectBox = treasureButton;
            // Reveal reads presentInfo[0] for the chosen box, so it waits for the result after the
            // 1.5 s delay.
            ApplicationManager.Instance.m_gameNetClient.RequestGameResultPresent(0);

            foreach (GameObject go in TreasureButtonList)
            {
                // Disabling every button, not just the chosen one, keeps the choice fixed while
                // the result is pending.
                go.GetComponent<UIImageButton>().isEnabled = false;
            }

            ShowParticle();
        }
    }


    private void ShowParticle()
    {
        var obj = transform.FindChild("HeartParticle2");
        obj.position = m_selectBox.transform.position;
        obj.GetComponent<ParticleSystem>().Play();

        StartCoroutine("RemoveAllBox");
    }

    private IEnumerator RemoveAllBox()
    {
        yield return new WaitForSeconds(1.5f);
        // Polled once per frame, so the reveal happens at the later of the 1.5 s delay and the
        // server reply.
        while (!ApplicationManager.Instance.m_gameNetClient.m_receivedPresentInfo)
            yield return null;

        // The other boxes take entries 1, 2, ... in TreasureButtonList order; with three buttons
        // and the second one chosen, the first shows entry 1, the second entry 0 and the third
        // entry 2.
        int count = 1;
        foreach(GameObject obj in TreasureButtonList)
        {
            if (obj == m_selectBox)
            {
                MakeSelectTreasure(obj);
            }
            else
            {
                MakeNonSelectTreasure(obj, count++);
            }
        }

        // Taps leave early only during the 2 s window that follows; the flag is cleared before the
        // automatic scene change, so a later tap does nothing here.
        yield return new WaitForSeconds(0.5f);
        m_isCanTouch = true;

        yield return new WaitForSeconds(2.0f);

        m_isCanTouch = false;
        ApplicationManager.Instance.ChangeScene(ApplicationManager.SceneType.Lobby, null);
    }

    private void MakeSelectTreasure(GameObject obj)
    {
        GameObject iconObject = SetItem(ApplicationManager.Instance.m_gameNetClient.m_presentInfo[0]);
        if(iconObject != null)
        {
            Vector3 itemPos = obj.transform.position;
            itemPos.y += 16.0f;
            GameObject icon = (GameObject)GameObject.Instantiate(iconObject, itemPos, Quaternion.identity);
            // Parenting the icon to the box makes it follow the box's 1.2 scale set below.
            icon.transform.parent = obj.transform;
        }

        obj.transform.FindChild("Background").gameObject.SetActive(false);

        obj.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
    }

    private void MakeNonSelectTreasure(GameObject obj, int value)
    {
        GameObject iconObject = SetItem(ApplicationManager.Instance.m_gameNetClient.m_presentInfo[value]);
        if (iconObject != null)
        {
            Vector3 itemPos = obj.transform.position;
            itemPos.y += 16.0f;
            GameObject icon = (GameObject)GameObject.Instantiate(iconObject, itemPos, Quaternion.identity);
            icon.transform.parent = obj.transform;
        }

        obj.transform.FindChild("Background").gameObject.SetActive(false);
        obj.transform.FindChild("Light").gameObject.SetActive(false);
        obj.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
    }

    /// <summary>
    /// Returns the first TreasureList prefab whose Treasure type number equals the present's icon
    /// index, or null when none matches, in which case the box shows no icon.
    /// </summary>
    private GameObject FindItem(Server.PresentInfo info)
    {
        int type = info.GetIconIndex();
        foreach(GameObject go in TreasureList)
        {
            if ((int)go.GetComponent<Treasure>().m_type == type)
            {
                return go;
            }
        }
        return null;
    }

    private GameObject SetItem(Server.PresentInfo info)
    {
        GameObject itemIcon = FindItem(info);

        if(itemIcon == null)
        {
            return null;
        }
        // The count is written on the shared prefab itself; Instantiate clones its current state,
        // so the new icon shows this count, and the next call overwrites it.
        itemIcon.transform.FindChild("Label").GetComponent<UILabel>().text = "x " + info.m_count;

        return itemIcon;
    }
}
