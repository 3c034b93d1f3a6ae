using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

/// <summary>
/// Singleton that owns the active term dictionary, survives scene loads and saves the chosen
/// language under the PlayerPrefs key "Language".
/// </summary>
[AddComponentMenu("Dranolio/Localization/PanLocalization")]
public class PanLocManager : MonoBehaviour
{
    #region Private Variables
    /// <summary>
    /// Stores a reference to PanLocManager
    /// </summary>
    private static PanLocManager _instance;
    #endregion

    #region Public Variables
    /// <summary>
    /// Default Language that used in game.
    /// </summary>
    public string DefaultLanguage = "en";

    /// <summary>
    /// Current Language
    /// </summary>
    public string CurrentLanguage
    {
        get { return _currentLanguage; }
        set
        {
            //  If given one is not same as current one then start the loading operation
            if (!_currentLanguage.Equals(value))
            {
                if (String.IsNullOrEmpty(value))
                {
                    //  Clear the dictionary and don't try to load anything. 
                    _localizationDictionary.Clear();
                    _currentLanguage = String.Empty;
                    PlayerPrefs.DeleteKey("Language");
                    return;
                }
                // Stored and saved before loading, so a missing or rejected file still becomes the
                // current and persisted language.
                _currentLanguage = value;
                LoadLanguage(value);
                PlayerPrefs.SetString("Language", _currentLanguage);
            }
        }
    }

    /// <summary>
    /// Stores which language is returned from LoadLanguage function
    /// </summary>
    private string _currentLanguage = string.Empty;

    /// <summary>
    /// Stores localization sensitive components.
    /// </summary>
    public List<ILocalize> LocalizedObjects = new List<ILocalize>();

    /// <summary>
    /// Dictionary which stores language terms and values
    /// </summary>
    private Dictionary<string, string> _localizationDictionary = new Dictionary<string, string>();
    #endregion

    #region Monobehaviour Functions
    /// <summary>
    /// Awake is called when the script instance is being loaded.
    /// </summary>
    private void Awake()
    {
        // The first instance to wake, or the one a lookup already found, keeps the role; any later
        // one destroys its own GameObject, leaving the existing dictionary and registrations intact.
        if (_instance == null || _instance == this)
        {
            //  If there is no PanLocManager in scene, make this instance the singleton of it.
            _instance = this;
            DontDestroyOnLoad(gameObject);

            //  Default loading for the Language
            CurrentLanguage = PlayerPrefs.GetString("Language", DefaultLanguage);

            //  Make a new list for storing localization sensitive items.
            LocalizedObjects = new List<ILocalize>();
        }
        else
        {
            //  Destroy old one before enabling new one.
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// This function is called when the object becomes enabled and active.
    /// </summary>
    private void OnEnable()
    {
        // Takes the role only when none is set, so a live instance is never replaced.
        if (_instance == null)
        {
            _instance = this;
        }
            
    }

    /// <summary>
    /// This function is called when the behaviour becomes disabled () or inactive.
    /// </summary>
    private void OnDestroy()
    {
        // Destroying a rejected duplicate must not clear the live singleton.
        if (_instance == this)
        {
            _instance = null;
        }
    }
    #endregion

    #region Private Functions
    /// <summary>
    /// LoadLanguage function can be used both at runtime or in editor and it is responsible of reading the .po files and
    /// changing the content of _localizationDictionary according to selected language.
    /// After completing all the reading and updating operation this function also updates all the localization sensitive 
    /// components in the scene.
    /// </summary>
    /// <param name="languageName">Name of the language</param>
    private void LoadLanguage(string languageName)
    {
        // Resources paths omit the file extension, so "en" loads
        // Resources/Languages/Localization-en.po.txt as a TextAsset.
        var asset = Resources.Load(String.Format("Languages/Localization-{0}.po", languageName), typeof (TextAsset)) as TextAsset;
        // A missing file leaves the previous dictionary in place.
        if (asset == null)
        {
            Debug.LogError("[PanLocalization] - Language file " +
                           String.Format("Languages/Localization-{0}.po.txt", languageName) +
                           " could not found in Languages folder.");
            return;
        }
        if (LoadLanguageFile(asset))
        {
            return;
        }
        Debug.LogError("[PanLocalization] - Language file could not be loaded!");
    }


    /// <summary>
    /// LoadLanguageFile function is responsible of reading .po files properly and tell other
    /// components to update according to localization change
    /// </summary>
    /// <param name="textAsset">The .po file needs to be read</param>
    /// <returns>If reading operations succeeds the return value is true, otherwise it is false</returns>
	private bool LoadLanguageFile (TextAsset textAsset) 
    {
        Debug.Log("[PanLocalization] - Loading Language File: " + textAsset.name + DateTime.Now);

        //  If the dictionary hasn't been initialized before then create a new instance of it.
        //  Otherwise clear it.
        if (_localizationDictionary == null)
        {
            _localizationDictionary = new Dictionary<string, string>();
        }
        else
        {
            // Cleared before parsing, so a failed parse leaves a partial table rather than the
            // previous language.
            _localizationDictionary.Clear();
        }

        //  Get all the content in .po file.
        string text = textAsset.text;

        //  Start to read key/value sets one by one as long as there is at least 
        //  one "msgid" in the text.
        while (text.IndexOf("msgid") > -1)
        {
            //  Find out the nearest starting tag index
            text = text.Substring(text.IndexOf("msgid") + 1);

            //  Escape from the "msgid"
            text = text.Substring(text.IndexOf("\"") + 1);

            //  Fill a string with the content between "msgid" and "msgstr"
            string key = text.Substring(0, text.IndexOf("\""));

            //  Again find out the nearest index of "msgstr"
            text = text.Substring(text.IndexOf("msgstr") + 1);

            //  Escape from the "msgstr"
            text = text.Substring(text.IndexOf("\"") + 1);

            //  Fill a string with the quoted content after "msgstr"
            string value = text.Substring(0, text.IndexOf("\""));

            //  If key is not empty (We are not interesting with the first one) then
            //  add the key/value pair to our dictionary
            if (!String.IsNullOrEmpty(key))
            {
                // Each key and value is the text up to the next double quote, so escaped quotes
                // and multi-line strings are cut short, and an unclosed quote makes Substring
                // throw. The empty header msgid is skipped.
                if (_localizationDictionary.ContainsKey(key))
                {
                    Debug.LogError("[PanLocalization - Editor] - There is duplicate keys in dictionary!");
                    // Rejecting a duplicate keeps the entries read so far and skips notifying
                    // LocalizedObjects.
                    return false;
                }
                _localizationDictionary.Add(key, value);
                key = value = String.Empty;
            }
        }

        //  Tell the each object which need language sensitivity to update themselves.
        foreach (ILocalize obj in LocalizedObjects)
        {
            // Try to get its monobehaviour component
            var mono = obj as MonoBehaviour;
            // BroadcastMessage reaches every Localize method on this object and its children, not
            // only obj; other ILocalize types are called directly.
            if (mono != null)
            {
                // If it IS a monobehaviour the send a localize message to itself.
                mono.BroadcastMessage("Localize", SendMessageOptions.DontRequireReceiver);
            }
            else
            {
                // Otherwise, just invoke localize method of the script
                obj.Localize();
            }
        }
        return true;
    }
    #endregion

    #region Public Functions
    /// <summary>
    /// Returns the value of the given term from _localizationDictionary
    /// </summary>
    /// <param name="term">The word to translate to selected language</param>    
    public string Get(string term)
    {
        string transValue;
        // A missing term comes back unchanged, so callers still get displayable text; a null term
        // throws from TryGetValue.
        if (_localizationDictionary.TryGetValue(term, out transValue))
        {
            return transValue;
        }
        Debug.LogWarning("Localization term not found: '" + term + "'");
        return term;
    }

    /// <summary>
    /// Enables other scripts to query dictionary with arbitrary key and return value
    /// </summary>
    /// <param name="key">Key value to be searched</param>
    /// <param name="val">Value to be set if key is found</param>
    /// <returns>If key has found it is true, false otherwise</returns>
    public bool TryGet(string key, out string val)
    {
        return _localizationDictionary.TryGetValue(key, out val);
    }

    /// Statically gets the translation with the given key from default PanLocManager
    public static string Localize(string key)
    {
        return Instance != null ? Instance.Get(key) : key;
    }
    #endregion

    #region Singleton
    /// <summary>
    /// Returns the singleton instance of PanLocManager.
    /// </summary>
    public static PanLocManager Instance
    {
        get
        {
            // Looks for an existing manager before creating one; FindObjectOfType skips inactive
            // objects.
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(PanLocManager)) as PanLocManager;
                if (_instance == null)
                {
                    var locManager = new GameObject("_Localization");
                    DontDestroyOnLoad(locManager);
                    _instance = locManager.AddComponent<PanLocManager>();
                    // AddComponent runs Awake immediately, and Awake already loads the saved
                    // language, so this assignment normally finds the same value and does nothing.
                    _instance.CurrentLanguage = PlayerPrefs.GetString("Language", _instance.DefaultLanguage);
                }
            }
            return _instance;
        }
    }
    #endregion
}
