/*
 * Fills one reward card for a present: a title, an optional level-up badge, one visual picked by
 * the present's type, its name and an optional count. SetPresent first hides every optional
 * element and then turns on only what the type needs. A card reused for another present therefore
 * never keeps parts of the previous one. ModalDialog calls it for its present and attendance
 * layouts. OnDisable drops the atlas references held by the sprites.
 */
using UnityEngine;

public class AttendBox : MonoBehaviour
{
	public UILabel m_titleLabel;
	public UISprite m_icon;
	public MNGUISpriteAnimation m_characterAni;
	public MNGUISpriteAnimation m_petAni;
	public UISprite m_jewelryIcon;
	public UISprite m_gradeIcon;
	public GameObject m_levelupIcon;
	public UILabel m_nameLabel;
	public UILabel m_countLabel;

	/// <summary>
	/// isLevelUp only toggles the badge; the title is shown exactly as passed in.
	/// </summary>
	public void SetPresent(string title, Server.PresentInfo info, bool isLevelUp = false)
	{
		m_titleLabel.text = title;
		m_levelupIcon.SetActive(isLevelUp);

		m_countLabel.gameObject.SetActive(false);
		m_icon.gameObject.SetActive(false);
		m_characterAni.gameObject.SetActive(false);
		m_petAni.gameObject.SetActive(false);
		m_jewelryIcon.gameObject.SetActive(false);
		m_gradeIcon.gameObject.SetActive(false);

		switch(info.m_type)
		{
			case Server.PresentInfo.Type.OpenCharacter:
			{
				m_characterAni.gameObject.SetActive(true);

				// m_subType is narrowed to short and used as the character id. The character's
				// m_characterType names the atlas prefab under Character/UIAtlas that is loaded
				// for its animation.
				PlayerCharacter character = PlayerCharacterManager.Instance.GetCharacter((short)info.m_subType);
				
				m_characterAni.SetAnimationData(character.m_aniData, (Resources.Load(string.Format("Character/UIAtlas/{0}", character.m_characterType)) as GameObject).GetComponent<UIAtlas>());
				m_characterAni.StartAni();
			}break;
			case Server.PresentInfo.Type.Character:
			{
				m_characterAni.gameObject.SetActive(true);
				
				PlayerCharacter character = PlayerCharacterManager.Instance.GetCharacter((short)info.m_subType);
				
				m_characterAni.SetAnimationData(character.m_aniData, (Resources.Load(string.Format("Character/UIAtlas/{0}", character.m_characterType)) as GameObject).GetComponent<UIAtlas>());
				m_characterAni.StartAni();
			}break;
			case Server.PresentInfo.Type.Pet:
			{
				m_petAni.gameObject.SetActive(true);
				
				PetCharacter pet = PetCharacterManager.Instance.GetCharacter((short)info.m_subType);
				
				m_petAni.SetAnimationData(pet.m_aniData, PetDialog.Instance.GetAtlas(pet));
				m_petAni.StartAni();

				m_gradeIcon.gameObject.SetActive(true);
				m_gradeIcon.spriteName = string.Format("grade_{0}", pet.m_petInfo.m_petData.m_grade);
			}break;
			case Server.PresentInfo.Type.Jewelry:
			{
				m_jewelryIcon.gameObject.SetActive(true);
				
				Jewelry jewelry = JewelryManager.Instance.GetJewelry((short)info.m_subType);
				
				m_jewelryIcon.atlas = JewerlyDialog.Instance.GetAtlas();
				// The sprite name is the subtype padded to two digits, so subtype 5 gives "Jew05"
				// and 12 gives "Jew12". MakePixelPerfect then sizes the sprite to that image.
				m_jewelryIcon.spriteName = string.Format("Jew{0:00}", info.m_subType);
				m_jewelryIcon.MakePixelPerfect();

				m_gradeIcon.gameObject.SetActive(true);
				m_gradeIcon.spriteName = string.Format("grade_{0}", jewelry.m_jewelryInfo.m_jewelryData.m_grade);
			}break;
			default:
			{
				m_icon.gameObject.SetActive(true);

				// Any other type shows a single static icon, with its sprite name taken from
				// PresentInfoSupport.
				m_icon.spriteName = PresentInfoSupport.getSpriteName(info);
				m_icon.MakePixelPerfect();
			}break;
		}

		m_nameLabel.text = PresentInfoSupport.getName(info);

		// A count of zero leaves the label hidden; a count of 3 shows "x 3".
		if(info.m_count != 0)
		{
			m_countLabel.gameObject.SetActive(true);
			m_countLabel.text = string.Format("x {0}", info.m_count);
		}
	}

    void OnDisable()
    {
		//필드 상속받은 것들도 마지막 오브젝트가 사라지면 아틀라스를 null로 처리해줌
		m_characterAni.m_sprite.atlas = null;
		m_petAni.m_sprite.atlas = null;
		m_jewelryIcon.atlas = null;
    }
}
