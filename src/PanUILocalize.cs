using UnityEngine;
using System;

/// <summary>
/// Translates a tk2dTextMesh by Term and translates again when PanLocManager broadcasts Localize.
/// </summary>
[AddComponentMenu("Dranolio/UI/PanUILocalize")]
[RequireComponent(typeof(tk2dTextMesh))]
public class PanUILocalize : MonoBehaviour, ILocalize
{
    #region Private Variables
    // Store owner textMesh component
    private tk2dTextMesh _tk2dTm;
    #endregion

    #region Public Variables
    public string Term;
    [HideInInspector]
    public string Translation;
    #endregion

    #region Private Variables
	/// <summary>
	/// Stores current language for next translation.
	/// </summary>
	private string _language;
	/// <summary>
	/// Stores whether Start has been called
	/// </summary>
	private bool _started;
    #endregion
    #region Monobehaviour Functions
    // When enabled, localize again if already started
    private void OnEnable()
	{
		// Skipped before Start, so the first enable does not translate twice.
		if (_started && PanLocManager.Instance != null)
		{
            Localize();
		}
        

	}
    // Start: register this object to PanLocManager
	private void Start()
	{
		_started = true;
        PanLocManager.Instance.LocalizedObjects.Add(this);
        Localize();
	}
    // OnDestroy: leave PanLocManager, so a closed scene's label is not localized again
    private void OnDestroy()
    {
        PanLocManager.Instance.LocalizedObjects.Remove(this);
    }
    #endregion
    #region Public Functions
    /// <summary>
    /// Localize is just a wrapper for better understandable operation.
    /// </summary>
    public virtual void Localize()
    {
        // Work is skipped while the language matches the one last applied.
        if (_language == PanLocManager.Instance.CurrentLanguage)
        {
            return;
        }
        _language = PanLocManager.Instance.CurrentLanguage;
        Translation = Loc.Get(Term);
        TK2DLocalize();
    }

    // Localize text mesh 
    private void TK2DLocalize()
    {
        var textMesh = GetComponent<tk2dTextMesh>();
        // An empty Term adopts the mesh's authored text as the key.
        if (string.IsNullOrEmpty(Term))
        {
            Term = textMesh.text;
        }
        // A missing term returns the term itself, so this is empty only for an empty value in the
        // file.
        Translation = Loc.Get(Term);
        // Update mesh only if translation is not empty
        if (!String.IsNullOrEmpty(Translation))
        {
            textMesh.text = Translation;
            textMesh.Commit();
        }
    }


    /// <summary>
    /// SetTranslation function translates a term and sets it on the text mesh
    /// </summary>
    /// <param name="value">Value to be translated</param>
    public void SetTranslation(string value)
    {
        // value must be non-null. During play, a non-empty lookup of Term wins over value; in the
        // editor, value is used.
        if (value.Equals(Translation))
        {
            return;
        }
        //  Handle the language translation
        Translation = (Application.isPlaying && !string.IsNullOrEmpty(Loc.Get(Term))) ? Loc.Get(Term) : value;
        //  Update value in the mesh and commit.
        var mesh = GetComponent<tk2dTextMesh>();
        mesh.text = Translation;
        mesh.Commit();
    }

    #endregion
}
