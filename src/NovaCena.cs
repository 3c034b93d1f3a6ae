/*
 * Requests scene loads through LevelManager: the next or bonus scene, a return scene, or the
 * current scene again.
 */
using UnityEngine;
using Assets.Scripts.Managers;

public class NovaCena : MonoBehaviour
{
    [HideInInspector]
    public bool proximaBonus;

    public string cenaRetorno = string.Empty;
    public string proximaCena = string.Empty;
    public string faseBonus = string.Empty;

    void proxima_Cena()
    {
        // proximaBonus is hidden in the inspector, and when true it selects faseBonus over
        // proximaCena.
        if (proximaBonus)
        {
            Managers.Get<LevelManager>().LoadLevel( faseBonus);
        }
        else
        {
            Managers.Get<LevelManager>().LoadLevel( proximaCena);
        }
    }

    void cena_Retorno()
    {
        Managers.Get<LevelManager>().LoadLevel( cenaRetorno);
    }

    void reinicia()
    {
        Managers.Get<LevelManager>().LoadLevel( Application.loadedLevelName);
    }
}
