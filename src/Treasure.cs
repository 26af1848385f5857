using UnityEngine;

public class Treasure : MonoBehaviour {

    // 宝の種類
    public enum Type {
        /// <summary>
        /// Unity saves m_type by position here, so append new kinds rather than reorder.
        /// </summary>
        Coin,           // コイン
        Heart,          // 心
        Bell,           // 鐘
        MediumTonic,    // 中活性薬
        HighTonic,      // 高活性薬
        VeryHighTonic,  // 超高活性薬
        EarthSpirit,    // 幼魔精霊
        SkySpirit,      // 風魔精霊
        GodSpirit       // 神魔精霊
    };

    // Use this for initialization
    void Start () {

    }

    // Update is called once per frame
    void Update () {

    }

    // 宝の種類
    public Type m_type;
}
