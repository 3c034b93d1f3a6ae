/*
 * Tests the localization stack on a simulated Unity engine. Each test rebuilds the scene, sets
 * PanLocManager.CurrentLanguage and reads terms back through the manager, the static Loc
 * properties, or the text of tk2dTextMesh and GUIText labels. Counter objects added to
 * LocalizedObjects record whether a switch notified its listeners. PlayerPrefs under "Language"
 * holds the chosen language, which a newly created manager reads.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// The language files under Resources/Languages, read by PanLocManager and shown by the
/// localization components, one Engine.Frame at a time.
/// </summary>
public class LocalizationTests
{
	/// <summary>
	/// An ILocalize listener that only counts calls to Localize, so a test can tell whether a
	/// language switch notified its listeners and how often.
	/// </summary>
	class Counter : ILocalize
	{
		public int Calls;
		public void Localize() { Calls++; }
	}

	/// <summary>
	/// Reads a term from PanLocManager.Instance in its own Awake, so the last part of the first
	/// test can reach the manager before that manager has woken.
	/// </summary>
	class EarlyReader : MonoBehaviour
	{
		void Awake() { PanLocManager.Instance.Get("_menu_SFX"); }
	}

	/// <summary>
	/// A fresh scene with its manager. Loc keeps the manager it met first in the process (a static
	/// set once), which an earlier test's reset has dropped, so it is pointed at this scene's one.
	/// </summary>
	static PanLocManager Scene()
	{
		TestScene.Reset();
		var manager = PanLocManager.Instance;
		// The non-public static field "i" is written by reflection, which makes this scene's
		// manager the one every Loc property reads from.
		typeof(Loc).GetField("i", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, manager);
		return manager;
	}

	[Fact]
	public void ManagerLoadsTheSavedLanguageSwitchesAndNotifies()
	{
		TestScene.Reset();
		// "pt" is saved before the first Instance exists after the reset, so that manager loads
		// Portuguese and the first Get already answers in it.
		PlayerPrefs.SetString("Language", "pt");
		Assert.Equal("Efeitos sonoros", PanLocManager.Instance.Get("_menu_SFX"));

		// After this second reset the manager starts in "en", although "pt" was saved before, as
		// the next assertion checks.
		var manager = Scene();
		Assert.Equal("en", manager.CurrentLanguage);
		Assert.Equal("Sound effects", manager.Get("_menu_SFX"));
		// An unknown term comes back as its own key rather than as null or an empty string.
		Assert.Equal("_no_such_term", manager.Get("_no_such_term"));
		var listener = new Counter();
		manager.LocalizedObjects.Add(listener);

		// One assignment both saves the language under "Language" and calls Localize exactly once
		// on each registered listener.
		manager.CurrentLanguage = "pt";
		Assert.Equal("Efeitos sonoros", manager.Get("_menu_SFX"));
		Assert.Equal("pt", PlayerPrefs.GetString("Language"));
		Assert.Equal(1, listener.Calls);

		// A second PanLocManager in the same scene is destroyed, so the returned object compares
		// false and Instance still gives the first manager with its Portuguese terms.
		var second = TestScene.Make("Second", null, typeof(PanLocManager));
		Assert.False(second);
		Assert.Same(manager, PanLocManager.Instance);
		Assert.Equal("Efeitos sonoros", PanLocManager.Instance.Get("_menu_SFX"));

		// A script that wakes first finds the scene's manager before that manager's own Awake.
		TestScene.Reset();
		var cena = new GameObject("Cena");
		// With the root inactive, both children exist before either wakes, and SetActive(true)
		// then wakes them together.
		cena.SetActive(false);
		TestScene.Make("Leitor", cena.transform, typeof(EarlyReader));
		var own = TestScene.Make("_Localization", cena.transform, typeof(PanLocManager)).GetComponent<PanLocManager>();
		cena.SetActive(true);
		Engine.Frame();
		// The scene's own manager survives the reader's early lookup and is the Instance, still in
		// English after the reset.
		Assert.True(own);
		Assert.Same(own, PanLocManager.Instance);
		Assert.Equal("Sound effects", own.Get("_menu_SFX"));
	}

	[Fact]
	public void LocReadsEveryTermInTheCurrentLanguage()
	{
		var manager = Scene();
		// Every public static property of Loc counts as a term, and the count of 29 pins that set,
		// so adding or removing a term fails this test.
		var terms = typeof(Loc).GetProperties(BindingFlags.Static | BindingFlags.Public);
		Assert.Equal(29, terms.Length);
		foreach (var language in new[] { "en", "pt" })
		{
			manager.CurrentLanguage = language;
			foreach (var term in terms)
				Assert.NotEqual(term.Name, (string) term.GetValue(null));
			// These two names differ only in case and must give different texts, so lookups are
			// case-sensitive.
			Assert.NotEqual(Loc._tutor_MiniIni, Loc._tutor_miniIni);
		}
		Assert.Equal("Efeitos sonoros", Loc._menu_SFX);
		Assert.Equal("Inglês", Loc.Get("English"));
		manager.CurrentLanguage = "en";
		Assert.Equal("Sound effects", Loc._menu_SFX);
	}

	[Fact]
	public void UILocalizeTranslatesAtStartOnChangeAndBySetTranslation()
	{
		var manager = Scene();
		var label = TestScene.Make("Music", null, typeof(tk2dTextMesh)).GetComponent<tk2dTextMesh>();
		label.text = "_menu_Musica";
		var ui = label.gameObject.AddComponent<PanUILocalize>();
		// With an empty Term, the component takes the label's current text as its term on the
		// first frame, as the next two assertions show.
		ui.Term = "";
		Engine.Frame();
		Assert.Equal("Music", label.text);
		Assert.Equal("_menu_Musica", ui.Term);

		// No frame is needed: the switch rewrites the label at once.
		manager.CurrentLanguage = "pt";
		Assert.Equal("Música", label.text);

		label.text = "stale";
		// With a Term set, SetTranslation rewrites the label from that Term and ignores its
		// argument, so "stale" becomes "Música" again.
		ui.SetTranslation("other");
		Assert.Equal("Música", label.text);
		// The object is made with only PanUILocalize, yet a tk2dTextMesh is read from it below;
		// with an empty Term, SetTranslation writes its argument unchanged.
		var blank = TestScene.Make("Blank", null, typeof(PanUILocalize));
		blank.GetComponent<PanUILocalize>().Term = "";
		blank.GetComponent<PanUILocalize>().SetTranslation("Hello");
		Assert.Equal("Hello", blank.GetComponent<tk2dTextMesh>().text);
	}

	[Fact]
	public void LabelOfAClosedSceneIsNotLocalizedAgain()
	{
		var manager = Scene();
		var first = TestScene.Make("Music", null, typeof(PanUILocalize));
		first.GetComponent<PanUILocalize>().Term = "_menu_Musica";
		Engine.Frame();
		// Loading a level destroys the first label, and the later switch must still update the new
		// label and save the preference.
		Application.LoadLevel("labFase01");
		Engine.Frame();

		var label = TestScene.Make("Music", null, typeof(PanUILocalize));
		label.GetComponent<PanUILocalize>().Term = "_menu_Musica";
		Engine.Frame();
		manager.CurrentLanguage = "pt";
		Assert.Equal("Música", label.GetComponent<tk2dTextMesh>().text);
		Assert.Equal("pt", PlayerPrefs.GetString("Language"));
	}

	[Fact]
	public void ButtonsSwitchTheLanguage()
	{
		var manager = Scene();
		var bar = new GameObject("Languages");
		// The tk2dUIItem child already exists when PanLanguageSwitcher is added to its parent, and
		// a click on "btn-pt" selects "pt".
		var pt = TestScene.Make("btn-pt", bar.transform, typeof(tk2dUIItem));
		bar.AddComponent<PanLanguageSwitcher>();
		pt.GetComponent<tk2dUIItem>().Click();
		Assert.Equal("pt", manager.CurrentLanguage);

		var en = TestScene.Make("English", null, typeof(SwitchLanguage));
		en.GetComponent<SwitchLanguage>().TargetLanguage = "en";
		// SwitchLanguage reacts to an OnClick message, sent here directly.
		en.SendMessage("OnClick");
		Assert.Equal("en", manager.CurrentLanguage);
		Assert.Equal("Sound effects", manager.Get("_menu_SFX"));
	}

	[Fact]
	public void LabelsShowTheCurrentLanguage()
	{
		var manager = Scene();
		var current = TestScene.Make("Current", null, typeof(tk2dTextMesh), typeof(ShowCurrentLanguageTK2d));
		var title = TestScene.Make("Title", null, typeof(PanUILocalize), typeof(GUIText));
		title.GetComponent<PanUILocalize>().Term = "_nome_lab";
		// GetLocalizedString fills the GUIText as soon as it is added, before any frame runs.
		title.AddComponent<GetLocalizedString>();
		Assert.Equal("Laboratory", title.GetComponent<GUIText>().text);
		var demo = TestScene.Make("Demo", null, typeof(LocalizationDemo));
		// ShowCurrentLanguageTK2d writes its label during a frame, so a frame follows each switch
		// before its text is checked.
		Engine.Frame();
		Assert.Equal("Current language: en", current.GetComponent<tk2dTextMesh>().text);

		manager.CurrentLanguage = "pt";
		Engine.Frame();
		Assert.Equal("Current language: pt", current.GetComponent<tk2dTextMesh>().text);
		Assert.Equal("Laboratório", title.GetComponent<GUIText>().text);

		demo.SendMessage("OnGUI");
		// GUI.LastLabel gives back the label OnGUI drew; "Inglês" is the caption shown for English
		// while "pt" is current, as Loc.Get("English") gave above, and pressing it switches to
		// "en".
		Assert.Equal("Current Language: pt", GUI.LastLabel);
		GUI.Pressed = "Inglês";
		demo.SendMessage("OnGUI");
		Assert.Equal("en", manager.CurrentLanguage);
	}

	[Fact]
	public void DuplicateKeyIsRefusedWithoutNotifying()
	{
		var manager = Scene();
		var listener = new Counter();
		manager.LocalizedObjects.Add(listener);
		string file = Path.Combine(AppContext.BaseDirectory, "Resources", "Languages", "Localization-dup.po.txt");
		// The file holds an empty header entry, then "a" twice, then "b". Loading stops at the
		// duplicate: "a" keeps the "1" read before it, "b" is never read and comes back as its
		// key, and no listener is told.
		File.WriteAllText(file, "msgid \"\"\nmsgstr \"\"\nmsgid \"a\"\nmsgstr \"1\"\nmsgid \"a\"\nmsgstr \"2\"\nmsgid \"b\"\nmsgstr \"3\"\n");
		try
		{
			manager.CurrentLanguage = "dup";
		}
		finally
		{
			// The file is deleted in finally, so a failed switch leaves no extra language file for
			// other tests.
			File.Delete(file);
		}
		Assert.Equal("1", manager.Get("a"));
		Assert.Equal("b", manager.Get("b"));
		Assert.Equal(0, listener.Calls);
	}

	[Fact]
	public void MissingFileKeepsTermsAndEmptyLanguageClearsThem()
	{
		var manager = Scene();
		// A language with no file keeps the terms already loaded.
		manager.CurrentLanguage = "xx";
		Assert.Equal("Sound effects", manager.Get("_menu_SFX"));

		manager.CurrentLanguage = "pt";
		// The empty language clears every term and removes the saved preference, and a later
		// switch loads normally again.
		manager.CurrentLanguage = "";
		Assert.Equal("_menu_SFX", manager.Get("_menu_SFX"));
		Assert.False(PlayerPrefs.HasKey("Language"));
		manager.CurrentLanguage = "pt";
		Assert.Equal("Efeitos sonoros", manager.Get("_menu_SFX"));
	}
}
