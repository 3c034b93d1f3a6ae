using UnityEngine;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Language switcher.
/// </summary>
public class PanLanguageSwitcher : MonoBehaviour {
   /// <summary>
   /// The buttons.
   /// </summary>
   protected IList<tk2dUIItem> buttons;

   /// <summary>
   /// This method is called when the object is loaded.
   /// </summary>
   void Awake() {
      // Collects the tk2dUIItem on each direct child; children without one are skipped.
      buttons = transform.OfType<Transform>()
	 .Select((c) => c.GetComponent<tk2dUIItem>())
	 .Where((c) => c != null)
	 .ToList();
      
      foreach (var child in buttons) {
	 child.OnClickUIItem += SwitchLanguage;
      }
   }

   /// <summary>
   /// Switchs the language.
   /// </summary>
   /// <param name="item">Item.</param>
   public void SwitchLanguage(tk2dUIItem item) {
      // Button names must hold the locale after the first '-', as in "btn-pt"; a name with no dash
      // throws.
      var split = item.gameObject.name.Split(new [] { '-' });
      var locale = split[1];
      
      PanLocManager.Instance.CurrentLanguage = locale;
   }
}
