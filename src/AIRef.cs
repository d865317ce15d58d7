/*
 * Describes one AI entry as a scene asset: identity, display strings, boss and health-bar flags,
 * and asset-bundle names for its AI prefab, intro showcase, showcase theme and combat music.
 * Loading runs in two steps that must be called in order: Preload starts asynchronous bundle
 * loads, then the WaitForPreload coroutine drives them to completion and stores the resolved
 * objects in the PrefabLoad holders. The Resolve methods read those holders, so they return null
 * until loading finishes or after ClearPreload empties them. The showcase members choose between
 * plain and variable strings by flag, and AIRefLink finds these assets through the AssetManager
 * library.
 */
using System;
using System.Collections;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

public class AIRef : MonoBehaviour, IStringLibraryOwner, IAsset, ISerializationCallbackReceiver, IShowcaseable, IValidatable
{
  /// <summary>
  /// Non-generic base so a pending operation can be stored and cleared without knowing the asset
  /// type.
  /// </summary>
  public abstract class PrefabLoad
  {
    public AssetBundleLoadAssetOperation Async;

    public abstract void SetPrefab(UnityEngine.Object a_object);

    public virtual void Clear()
    {
      Async = null;
    }
  }

  public class PrefabLoad<T> : PrefabLoad where T : UnityEngine.Object
  {
    private T m_prefab;

    public T    Prefab  { get { return m_prefab; } }

    /// <summary>
    /// The `as` cast stores null when the object is not a T, so a wrong asset type shows up as a
    /// null Prefab.
    /// </summary>
    public override void SetPrefab(UnityEngine.Object a_object)
    {
      m_prefab = a_object as T;
    }

    public override void Clear()
    {
      base.Clear();
      m_prefab = null;
    }
  }

  [SerializeField][HideInInspector] private string              m_assetId;
  [SerializeField][HideInInspector] private string              m_assetGuid;

  /// <summary>
  /// Bundle asset name for the AI prefab; StartPreload loads it unconditionally, so it needs to be
  /// set.
  /// </summary>
  [SerializeField][AssetBundleLink(typeof(AI), "ai_{0}", true)] private string m_ai;

  [SerializeField] private string                 m_id;
  [SerializeField] private StringLink             m_name = new StringLink();

  [SerializeField] private bool                   m_boss;
  [SerializeField] private bool                   m_showBossOnce;
  [SerializeField] private bool                   m_showHealthBar;
  [SerializeField] private bool                   m_combineHealthBar;
  [SerializeField] private bool                   m_skipIntro;
  [SerializeField] private bool                   m_sharedShowcase;

  [SerializeField][AssetBundleLink(typeof(ShowCaseDefinition), "showcases", false)] private string m_intro;

  [SerializeField] private AIClassType            m_class;
  [SerializeField][AssetBundleLink(typeof(EncounterMusicConfig), "shared_music", false)] private string m_combatMusic;

  [SerializeField] private CreatureRefLink        m_creatureRefLink;

  [SerializeField] [AssetBundleLinkAttribute(typeof(ShowcaseTheme), "showcaseThemes", false)] private string  m_showcaseTheme;

  [SerializeField] private bool                   m_assetVisible;

  [SerializeField] private bool m_useVariableName;
  [SerializeField] private bool m_useVariableDescription;
  
  [SerializeField][HideInInspector] private VariableString m_variableName = new VariableString();
  [SerializeField] private StringLink m_showCaseDescription = new StringLink();
  [SerializeField][HideInInspector] private VariableString m_variableShowcaseDescription = new VariableString();

  private LocalStringLibrary             m_stringLibrary;

  /// <summary>
  /// One holder per linked asset; each keeps both the pending operation and the finished result
  /// until ClearPreload.
  /// </summary>
  private PrefabLoad<AI>                  m_aiPrefabLoad  = new PrefabLoad<AI>();
  private PrefabLoad<ShowCaseDefinition>  m_introLoad     = new PrefabLoad<ShowCaseDefinition>();
  private PrefabLoad<ShowcaseTheme>       m_showcaseThemeLoad = new PrefabLoad<ShowcaseTheme>();

  public string               Id                        { get { return m_id; } }
  public StringLink           Name                      { get { return m_name; } }
  public bool                 Boss                      { get { return m_boss; } }
  public bool                 ShowBossOnce              { get { return m_showBossOnce; } }
  public bool                 ShowHealthBar             { get { return m_showHealthBar; } }
  public bool                 CombineHealthBar          { get { return m_combineHealthBar; } }
  public bool                 SkipIntro                 { get { return m_skipIntro; } }
  public bool                 SharedShowcase            { get { return m_sharedShowcase; } }
  public AIClassType          Class                     { get { return m_class; } }
  public string               Music                     { get { return m_combatMusic; } }
  public VariableString       VariableName              { get { return m_variableName; } }
  public VariableString       VariableDescription       { get { return m_variableShowcaseDescription; } }

  public PrefabLoad<AI>                   AIPrefabAsyncLoad       { get { return m_aiPrefabLoad; } }
  public PrefabLoad<ShowCaseDefinition>   IntroAsyncLoad          { get { return m_introLoad; } }
  public PrefabLoad < ShowcaseTheme >     ShowcaseThemeAsyncLoad  { get { return m_showcaseThemeLoad; } }

  /// <summary>
  /// Resolves the link on every access rather than caching the result.
  /// </summary>
  public CreatureRef          CreatureRef                       { get { return m_creatureRefLink.Resolve(); } }

  public void Preload()
  {
    StartPreload();
  }

  /// <summary>
  /// Drops both pending operations and loaded results, after which every Resolve method returns
  /// null until the next preload finishes.
  /// </summary>
  public void ClearPreload()
  {
    m_aiPrefabLoad.Clear();
    m_introLoad.Clear();
    m_showcaseThemeLoad.Clear();
  }

  public AI   ResolveAIPrefab()
  {
    return m_aiPrefabLoad.Prefab;
  }

  /// <summary>
  /// Returns null when no intro is configured, even if the holder still has an older prefab.
  /// </summary>
  public ShowCaseDefinition   ResolveIntro()
  {
    if( !string.IsNullOrEmpty( m_intro ) )
    {
      return m_introLoad.Prefab;
    }

    return null;
  }

  public ShowcaseTheme     ResolveShowcaseTheme()
  {
    if( !string.IsNullOrEmpty( m_showcaseTheme ) )
    {
      return ShowcaseThemeAsyncLoad.Prefab;
    }

    return null;
  }

  /// <summary>
  /// The AI prefab load always starts; the intro and theme loads start only when their names are
  /// non-empty, matching the checks in WaitForPreload.
  /// </summary>
  private void    StartPreload()
  {
    AIPrefabAsyncLoad.Async = AssetBundleManager.Instance.LoadAssetAsync<GameObject>( m_ai );

    if( !string.IsNullOrEmpty( m_intro ) )
    {
      IntroAsyncLoad.Async = AssetBundleManager.Instance.LoadAssetAsync<GameObject>( m_intro );
    }

    if( !string.IsNullOrEmpty( m_showcaseTheme ) )
    {
      ShowcaseThemeAsyncLoad.Async = AssetBundleManager.Instance.LoadAssetAsync<ShowcaseTheme>( m_showcaseTheme );
    }
  }

  /// <summary>
  /// Needs Preload to have run first, because it steps the Async operations set there. Loads finish
  /// one after another: AI prefab, then intro, then theme.
  /// </summary>
  public IEnumerator  WaitForPreload()
  {
    while( AIPrefabAsyncLoad.Async.MoveNext() )
    {
      yield return AIPrefabAsyncLoad.Async.Current;
    }

    GameObject aiPrefabObject = AIPrefabAsyncLoad.Async.GetAsset<GameObject>();
    // The bundle yields a GameObject, so the AI component is taken from it; the intro is handled
    // the same way below.
    AIPrefabAsyncLoad.SetPrefab( aiPrefabObject.GetComponent<AI>() );

    if( !string.IsNullOrEmpty( m_intro ) )
    {
      while( IntroAsyncLoad.Async.MoveNext() )
      {
        yield return IntroAsyncLoad.Async.Current;
      }

      GameObject introObject = IntroAsyncLoad.Async.GetAsset<GameObject>();
      IntroAsyncLoad.SetPrefab( introObject.GetComponent<ShowCaseDefinition>() );
    }

    if( !string.IsNullOrEmpty( m_showcaseTheme ) )
    {
      while( ShowcaseThemeAsyncLoad.Async.MoveNext() )
      {
        yield return ShowcaseThemeAsyncLoad.Async.Current;
      }

      // The theme was requested as a ShowcaseTheme asset, so it is stored directly without a
      // GetComponent step.
      ShowcaseThemeAsyncLoad.SetPrefab( ShowcaseThemeAsyncLoad.Async.GetAsset<ShowcaseTheme>() );
    }
  }

  #region IStringLibraryOwner

  /// <summary>
  /// Looks up LocalStringLibrary lazily and caches it; while none is found, the lookup repeats on
  /// each access.
  /// </summary>
  public StringLibrary    StringLibrary
  {
    get
    {
      if( m_stringLibrary == null )
      {
        m_stringLibrary = GetComponent<LocalStringLibrary>();
      }

      return m_stringLibrary;
    }
  }
  #endregion

  #region IAsset

  public string               AssetId
  {
    get { return m_assetId; }
    set { m_assetId = value; }
  }

  public string               AssetGuid                         { get { return m_assetGuid; } }
  #endregion

  #region ISerializationCallbackReceiver

  public void OnAfterDeserialize()
  {
  }

  public void OnBeforeSerialize()
  {
  }
  #endregion

  #region IShowcaseable

  public string                 ShowcaseId                      { get { return Id; } }
  /// <summary>
  /// m_useVariableName picks the variable string over the plain name; ShowcaseDescription below
  /// applies the same rule with its own flag.
  /// </summary>
  public IStringLibraryReader   ShowcaseTitle
  {
    get
    {
      if (m_useVariableName)
      {
        return m_variableName;
      }
      else
      {
        return m_name;
      }
    }
  }
  public StringLibrary          ShowcaseTitleStringLibrary        { get { return StringLibrary; } }
  public IStringLibraryReader   ShowcaseDescription 
  { 
    get
    {
      if (m_useVariableDescription)
      {
        return m_variableShowcaseDescription;
      }
      else
      {
        return m_showCaseDescription;
      }
    }
  }
  public StringLibrary          ShowcaseDescriptionStringLibrary  { get { return StringLibrary; } }
  /// <summary>
  /// Reads the loaded theme, so it stays null until WaitForPreload has finished.
  /// </summary>
  public ShowcaseTheme          ShowcaseTheme                     { get { return ResolveShowcaseTheme(); } }
  #endregion
  
  #region IValidatable

  public IEnumerable<IValidatable> Validatables                 { get { return Enumerable.Empty<IValidatable>(); } }
  
  /// <summary>
  /// Reports a failure only when the intro is not skipped and no string library is attached; AIRef
  /// has no child validatables.
  /// </summary>
  public void Validate( UnityEngine.Object a_context, Action<UnityEngine.Object, string> a_failCallback)
  {
    if( !SkipIntro && StringLibrary == null )
    {
      string message = "AIRef has no reference to a StringLibrary";
      a_failCallback.Invoke(this, message);
    }
  }
  #endregion
}

#region Custom Ref Link Types
/// <summary>
/// Serializable link that resolves AIRef assets through the AssetManager's AIRefs library.
/// </summary>
[Serializable]
public class AIRefLink : AssetLink<AIRef>
{
  public override Type                    Type                    { get { return typeof( AIRef ); } }
  public override IAssetQuery<AIRef>      AssetLibrary            { get { return AssetManager.Instance.AIRefs; } }
}
#endregion
