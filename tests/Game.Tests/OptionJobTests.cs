using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class OptionJobTests
{
	public OptionJobTests()
	{
		// xUnit makes a new instance per test, so each test starts from a reset engine.
		EngineHost.Reset();
		PlayerPrefs.SetString("ServerHost", "127.0.0.1");
	}

	// A table as the inspector hands it: a text asset of the project, loaded from under Resources/.
	static TextAsset Table(string folder, string name, string xml)
	{
		// Resources.Load finds this file by trying .txt, then .xml, under the current folder and
		// then the program's, and keeps the asset by type and path.
		File.WriteAllText(Path.Combine(folder, name + ".xml"), xml);
		return (TextAsset)Resources.Load("OptionJobTests/" + name, typeof(TextAsset));
	}

	[Fact]
	public void LocalizationReadsBothTableShapesAndFallsBackToTheKey()
	{
		// Removed in finally so no table outlives the test.
		string folder = Path.Combine(AppContext.BaseDirectory, "Resources", "OptionJobTests");
		Directory.CreateDirectory(folder);
		try
		{
			GameObject go = new GameObject("LocalizationManager");
			// Inactive while the tables are set, so the manager starts, on SetActive(true), with
			// both in place.
			go.SetActive(false);
			LocalizationManager manager = go.AddComponent<LocalizationManager>();
			manager.m_editorContry = LocalizationManager.Country.en;
			// Key 코인 appears twice; the first entry's en text is expected.
			manager.languageBasic = Table(folder, "Basic", "<language><word key=\"코인\" kr=\"코인\" en=\"Coin\"/><word key=\"코인\" kr=\"x\" en=\"Second\"/></language>");
			manager.languageCharacter = Table(folder, "Character", "<language><key id=\"3\"><name kr=\"고양이\" en=\"Cat\"/><info kr=\"-\" en=\"Runs {0}\"/></key></language>");
			go.SetActive(true);

			Assert.Equal("Coin", manager.GetText("코인"));
			Assert.Equal("게임을 종료하시겠습니까?", manager.GetText("게임을 종료하시겠습니까?"));
			Assert.Equal("Cat", manager.GetCharacterName((PlayerCharacter.CharacterType)3));
			Assert.Equal("Runs {0}", manager.GetCharacterInfo((PlayerCharacter.CharacterType)3));
			// Id 4 has no entry, so the enum's own name is expected.
			Assert.Equal(((PlayerCharacter.CharacterType)4).ToString(), manager.GetCharacterName((PlayerCharacter.CharacterType)4));
			Assert.Equal("en", manager.GetContry());
		}
		finally
		{
			Directory.Delete(folder, true);
		}
	}

	// The modal dialog prefab as the project's assets hold it: the dialog, its pop effect, the boxes
	// and one row of buttons per button type, the "yes" button clickable.
	static GameObject MakeModalDialogPrefab()
	{
		// A blank template outside the scene, cached by path, so dialogs instantiated later copy
		// what is set here; inactive so its components don't start on the template.
		GameObject prefab = (GameObject)Resources.Load("PopupDialog/ModalDialog", typeof(GameObject));
		prefab.SetActive(false);
		ModalDialog dialog = prefab.AddComponent<ModalDialog>();
		prefab.AddComponent<UIEffectPop>();
		dialog.m_attendBox = new GameObject("AttendBox");
		dialog.m_textBox = new GameObject("TextBox");
		dialog.m_textBackground = new GameObject("TextBackground");
		dialog.m_infoLabel = new GameObject("Info").AddComponent<UILabel>();
		dialog.m_buttonTypeList = Enumerable.Range(0, 5).Select(i => new GameObject("Buttons" + i)).ToList();
		// Outside the prefab's tree, so every copy's list still holds this same object, which the
		// test can click.
		dialog.m_yesButtonList = new List<GameObject> { new GameObject("Yes", typeof(ButtonClickListener)) };
		dialog.m_noButtonList = new List<GameObject>();
		return dialog.m_yesButtonList[0];
	}

	static void PressBackKey()
	{
		Input.SetKeyDownForTest(KeyCode.Escape);
		EngineHost.Step();
	}

	[Fact]
	public void BackKeyInLoginAsksToQuitAndClosesAnOpenPopupFirst()
	{
		// Scene 1 is named Login and builds nothing.
		EngineHost.RegisterScene(1, "Login", () => { });
		Application.LoadLevel(1);
		GameObject yes = MakeModalDialogPrefab();
		// Only the getter runs, before the first key press.
		_ = ApplicationManager.Instance;
		PopupDialogManager popups = PopupDialogManager.Instance;

		PressBackKey();
		Assert.True(EngineHost.RunUntil(() => popups.m_currentDialog != null && popups.m_currentDialog.activeInHierarchy, 1));
		ModalDialogInfo prompt = popups.m_currentDialog.GetComponent<ModalDialog>().m_info;
		Assert.Equal("게임을 종료하시겠습니까?", prompt.m_info);

		// A second press answers the open prompt "no" and closes it; it asks nothing new.
		PressBackKey();
		// Checked with no further frames: the answer comes within that one Step.
		Assert.True(prompt.m_clickedNoButton);
		Assert.True(EngineHost.RunUntil(() => !popups.m_currentDialog.activeInHierarchy, 2));
		Assert.Empty(popups.m_modalDialogs);
		Assert.False(EngineHost.IsQuitting);

		PressBackKey();
		Assert.True(EngineHost.RunUntil(() => popups.m_currentDialog.activeInHierarchy, 1));
		yes.GetComponent<ButtonClickListener>().Action();
		Assert.True(EngineHost.IsQuitting);
	}

	static GameObject Button(string name) { return new GameObject(name, typeof(ButtonClickListener)); }

	static OptionToggle Toggle(string name)
	{
		OptionToggle toggle = new GameObject(name).AddComponent<OptionToggle>();
		toggle.m_icon_on = new GameObject("On");
		toggle.m_icon_off = new GameObject("Off");
		toggle.m_bar = new GameObject("Bar").AddComponent<UISprite>();
		return toggle;
	}

	[Fact]
	public void SoundToggleIsSavedAndReadBackAtTheNextStart()
	{
		// Sound starts on (1); one tap must store -1.
		PlayerPrefs.SetInt("SETTING_SOUND", 1);
		OptionPanel panel = new GameObject("OptionBox").AddComponent<OptionPanel>();
		panel.m_BGM = Button("BGM"); panel.m_sound = Button("Sound"); panel.m_quality = Button("Quality");
		panel.m_tutorialButton = Button("Tutorial"); panel.m_couponRegistButton = Button("Coupon");
		panel.m_helpButton = Button("Help"); panel.m_logout = Button("Weibo"); panel.m_recommandButton = Button("Recommand");
		panel.m_BGM_toggle = Toggle("BGMToggle"); panel.m_sound_toggle = Toggle("SoundToggle"); panel.m_quality_toggle = Toggle("QualityToggle");
		panel.m_versionLabel = new GameObject("Version").AddComponent<UILabel>();
		panel.m_idLabel = new GameObject("ID").AddComponent<UILabel>();
		panel.m_weiboLabel = new GameObject("WeiboLabel").AddComponent<UILabel>();
		// One frame lets the panel start and show the saved setting.
		EngineHost.Step();
		Assert.True(panel.m_sound_toggle.m_icon_on.activeSelf);

		// The first tap turns the sound off.
		panel.m_sound.GetComponent<ButtonClickListener>().Action();
		Assert.Equal(-1, PlayerPrefs.GetInt("SETTING_SOUND"));

		// Removed at once, so the Instance reads below come from a manager that takes its state
		// from PlayerPrefs; BGM was never touched.
		UnityEngine.Object.DestroyImmediate(SoundManager.Instance.gameObject);
		Assert.False(SoundManager.Instance.m_isOnSound);
		Assert.True(SoundManager.Instance.m_isOnBGM);
	}
}
