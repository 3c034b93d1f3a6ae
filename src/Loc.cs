///  Used by editor for getting tranlation terms:
///  Don't use the class direclty or don't add extra lines of code here.
public class Loc
{
    /// <summary>
    /// Set once, when Loc is first used; PanLocManager.Instance finds or creates the manager at
    /// that moment.
    /// </summary>
    private static PanLocManager i = PanLocManager.Instance;
    /// <summary>
    /// PanLocManager.Get logs a warning for a missing key and returns the term unchanged, so the
    /// result is never null for a non-null term.
    /// </summary>
    public static string Get(string term)
    {
        return i.Get(term);
    }

    /// <summary>
    /// Each property looks up a key equal to its own name, so a missing entry shows that name as
    /// the text.
    /// </summary>
    public static string _tutor_lanca
    {
        get { return i.Get("_tutor_lanca"); }
    }
    
    public static string _tutor_escada3
    {
        get { return i.Get("_tutor_escada3"); }
    }
    
    public static string _tutor_pezinho
    {
        get { return i.Get("_tutor_pezinho"); }
    }
    
    public static string _tutor_sobeCaixa
    {
        get { return i.Get("_tutor_sobeCaixa"); }
    }
    
    public static string _tutor_proibeLanc
    {
        get { return i.Get("_tutor_proibeLanc"); }
    }
    
    public static string _tutor_ponte
    {
        get { return i.Get("_tutor_ponte"); }
    }
    
    public static string _tutor_voltaLanc
    {
        get { return i.Get("_tutor_voltaLanc"); }
    }
    
    public static string _tutor_esteira
    {
        get { return i.Get("_tutor_esteira"); }
    }
    
    public static string _tutor_garra
    {
        get { return i.Get("_tutor_garra"); }
    }
    
    public static string _tutor_balanca
    {
        get { return i.Get("_tutor_balanca"); }
    }
    
    public static string _tutor_manEsgoto
    {
        get { return i.Get("_tutor_manEsgoto"); }
    }
    
    public static string _tutor_escada
    {
        get { return i.Get("_tutor_escada"); }
    }
    
    /// <summary>
    /// Differs from _tutor_miniIni only in case; dictionary keys here are case-sensitive, so these
    /// are two separate entries.
    /// </summary>
    public static string _tutor_MiniIni
    {
        get { return i.Get("_tutor_MiniIni"); }
    }
    
    public static string _tutor_miniMo
    {
        get { return i.Get("_tutor_miniMo"); }
    }
    
    public static string _tutor_manivela
    {
        get { return i.Get("_tutor_manivela"); }
    }
    
    public static string _tutor_caixa
    {
        get { return i.Get("_tutor_caixa"); }
    }
    
    public static string _tutor_pula
    {
        get { return i.Get("_tutor_pula"); }
    }
    
    public static string _tutor_miniIni
    {
        get { return i.Get("_tutor_miniIni"); }
    }
    
    public static string _tutor_iniMo
    {
        get { return i.Get("_tutor_iniMo"); }
    }
    
    /// <summary>
    /// Same pattern as above, for level-name keys.
    /// </summary>
    public static string _nome_lab
    {
        get { return i.Get("_nome_lab"); }
    }
    
    public static string _nome_aero
    {
        get { return i.Get("_nome_aero"); }
    }
    
    public static string _nome_esg
    {
        get { return i.Get("_nome_esg"); }
    }
    
    /// <summary>
    /// Menu labels follow the same lookup; a missing entry returns the key itself.
    /// </summary>
    public static string _menu_restartLevel
    {
        get { return i.Get("_menu_restartLevel"); }
    }
    
    public static string _menu_restartSection
    {
        get { return i.Get("_menu_restartSection"); }
    }
    
    public static string _menu_levelSel
    {
        get { return i.Get("_menu_levelSel"); }
    }
    
    public static string _menu_Musica
    {
        get { return i.Get("_menu_Musica"); }
    }
    
    public static string _menu_SFX
    {
        get { return i.Get("_menu_SFX"); }
    }
    
    /// <summary>
    /// Share texts are looked up the same way.
    /// </summary>
    public static string _facebook_share_score
    {
        get { return i.Get("_facebook_share_score"); }
    }
    
    public static string _facebook_share_title
    {
        get { return i.Get("_facebook_share_title"); }
    }
}
