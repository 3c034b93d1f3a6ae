using System;
using UnityEngine;

public class ShowCurrentLanguageTK2d : MonoBehaviour
{
    #region Private Variables
    /// <summary>
    /// tk2dTextMesh component of the object
    /// </summary>
    private tk2dTextMesh _label;
    #endregion

    #region Monobehaviour Functions
    /// <summary>
    /// Awake can be used to initialize any object that would be referenced by another object. 
    /// Caching our references on Awake makes them more performant.
    /// </summary>
    private void Awake()
    {
        // Needs a tk2dTextMesh on this object; without one, every Update throws.
        _label = GetComponent<tk2dTextMesh>();
    }

    /// <summary>
    /// Called every frame, if the object is enabled.
    /// </summary>
    private void Update()
    {
        //  Update the mesh every frame so that it will be always up to date with current language
        _label.text = String.Format("Current language: {0}", PanLocManager.Instance.CurrentLanguage);
        // Commit rebuilds the mesh every frame, even when the text has not changed.
        _label.Commit();
    }
    #endregion
}
