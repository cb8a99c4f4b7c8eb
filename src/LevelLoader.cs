using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Loads the level named by GameController.LoadLevelName from a text asset and places each tagged
/// line's prefab under its category parent.
/// </summary>
public class LevelLoader : MonoBehaviour
{
    private Transform _staticLevelParent;
    private Transform _environmentParent;
    private Transform _obstaclesParent;
    private Transform _triggersParent;
    private Transform _decorationsParent;

    private String[] _level;
    private String[] _v2;
    private Vector3 _position;
    private Vector3 _rotation;
    private Vector3 _scale;

    // Use this for initialization
    void Start ()
    {
        System.GC.Collect();
        Resources.UnloadUnusedAssets();
        LoadLevel(GameController.LoadLevelName);
    }

    /// <summary>
    /// Line format is "Name|x,y|angle|width", optionally followed by ":" and extra settings
    /// separated by '|'. Position z is always 0, and rotation is only about z.
    /// </summary>
    private void Spawn(String par, Transform parent, String _objType)
    {
        String[] g = par.Split(':');
        String[] d = g[0].Split('|');
        String _objName = d[0];
        _v2 = d[1].Split(',');
        _position = new Vector3(float.Parse(_v2[0], CultureInfo.InvariantCulture),
                                float.Parse(_v2[1], CultureInfo.InvariantCulture), 0);
        _rotation = new Vector3(0, 0, float.Parse(d[2], CultureInfo.InvariantCulture));
        // The width scales x only; y and z stay at 1.
        _scale = new Vector3(float.Parse(d[3], CultureInfo.InvariantCulture), 1, 1);

        GameObject _ref;
        _ref = (GameObject)Instantiate(Resources.
                                       Load("Prefabs/" + _objType + "/" + _objName));
        _ref.name = _objName;
        _ref.transform.position = _position;
        _ref.transform.eulerAngles = _rotation;
        _ref.transform.localScale = _scale;
        // Set after the world position, angle and scale, and parenting keeps the world transform.
        _ref.transform.parent = parent;

        if (par.Contains(":"))
        {
            // Only text after the first ':' is read; any further ':' sections are ignored.
            String[] _par = g[1].Split('|');
            if (_objName == "LeverBridge" || _objName == "LeverBridgeA")
            {
                BridgeMain _scr = _ref.
                        GetComponent<BridgeMain>();
                _v2 = _par[0].Split(',');
                _position = new Vector3(float.Parse(_v2[0], CultureInfo.InvariantCulture),
                                        float.Parse(_v2[1], CultureInfo.InvariantCulture), 0);
                
                // Lever settings: the first group is position, angle and scale (L*); the next
                // three are the same for T*.
                _scr.LPos = _position;
                _scr.LRot = float.Parse(_par[1], CultureInfo.InvariantCulture);
                _scr.LSc = float.Parse(_par[2], CultureInfo.InvariantCulture);

                _v2 = _par[3].Split(',');
                _position = new Vector3(float.Parse(_v2[0], CultureInfo.InvariantCulture),
                                        float.Parse(_v2[1], CultureInfo.InvariantCulture), 0);
                _scr.TPos = _position;
                _scr.TRot = float.Parse(_par[4], CultureInfo.InvariantCulture);
                _scr.TSc = float.Parse(_par[5], CultureInfo.InvariantCulture);
            }
            
            if (_objName == "PlatformHook")
            {
                PlatformMain _scr = _ref.
                        GetComponent<PlatformMain>();
                _v2 = _par[0].Split(',');
                _position = new Vector3(float.Parse(_v2[0], CultureInfo.InvariantCulture),
                                        float.Parse(_v2[1], CultureInfo.InvariantCulture), 0);
                // Three points in order: H, P, then D.
                _scr.HPos = _position;

                _v2 = _par[1].Split(',');
                _position = new Vector3(float.Parse(_v2[0], CultureInfo.InvariantCulture),
                                        float.Parse(_v2[1], CultureInfo.InvariantCulture), 0);
                _scr.PPos = _position;

                _v2 = _par[2].Split(',');
                _position = new Vector3(float.Parse(_v2[0], CultureInfo.InvariantCulture), float.Parse(_v2[1], CultureInfo.InvariantCulture), 0);
                _scr.DPos = _position;
            }

            if (_objName == "Carpet")
            {
                CarpetMain _scr = _ref.GetComponent<CarpetMain>();
                _v2 = _par[0].Split(',');
                _position = new Vector3(float.Parse(_v2[0], CultureInfo.InvariantCulture), float.Parse(_v2[1], CultureInfo.InvariantCulture), 0);
                _scr.CPos = _position;

                _v2 = _par[1].Split(',');
                _position = new Vector3(float.Parse(_v2[0], CultureInfo.InvariantCulture), float.Parse(_v2[1], CultureInfo.InvariantCulture), 0);
                _scr.DPos = _position;
            }

            if (_objName == "SPlatform")
            {
                SPlatformMain _scr = _ref.GetComponent<SPlatformMain>();
                _v2 = _par[0].Split(',');
                _position = new Vector3(float.Parse(_v2[0], CultureInfo.InvariantCulture), float.Parse(_v2[1], CultureInfo.InvariantCulture), 0);
                _scr.PPos = _position;

                _v2 = _par[1].Split(',');
                _position = new Vector3(float.Parse(_v2[0], CultureInfo.InvariantCulture), float.Parse(_v2[1], CultureInfo.InvariantCulture), 0);
                _scr.DPos = _position;
            }

            if (_objName == "RopeCage")
            {
                RCMain _scr = _ref.GetComponent<RCMain>();
                _v2 = _par[0].Split(',');
                _position = new Vector3(float.Parse(_v2[0], CultureInfo.InvariantCulture), float.Parse(_v2[1], CultureInfo.InvariantCulture), 0);
                _scr.PPos = _position;

                _v2 = _par[1].Split(',');
                _position = new Vector3(float.Parse(_v2[0], CultureInfo.InvariantCulture), float.Parse(_v2[1], CultureInfo.InvariantCulture), 0);
                _scr.DPos = _position;
            }

            // Matched on the prefab folder, not the name, so every "[SP]" line with a ':' needs a
            // gift type and an integer id.
            if (_objType == "SpecialItems")
            {
                SpecialItem _scr = _ref.GetComponent<SpecialItem>();
                _scr.GiftType = _par[0];
                _scr.GiftId = int.Parse(_par[1]);
            }
        }
    }

    private void LoadBackground(String id)
    {
        GameObject _ref = (GameObject)Instantiate(Resources.
                                       Load("Backgrounds/Background" + id.Trim()));
        _ref.name = "Background";
        // Parsed untrimmed, unlike the resource path above.
        LevelController.SeasonId = int.Parse(id);
    }

    private void UpdateParents()
    {
        // These scene objects must exist before loading, or Find returns null and .transform
        // throws.
        _staticLevelParent = GameObject.Find("StaticLevel").transform;
        _triggersParent = GameObject.Find("Triggers").transform;
        _decorationsParent = GameObject.Find("Decorations").transform;
        _obstaclesParent = GameObject.Find("Obstacles").transform;
        _environmentParent = GameObject.Find("Environment").transform;
    }

    public void LoadLevel(string level)
    {
        UpdateParents();
        Debug.Log(level);
        TextAsset _textAsset = (TextAsset)Resources.
            Load("Levels/" + level);
        // Splitting on '\n' keeps any '\r' from CRLF files; the later Trim calls remove it before
        // parsing.
        _level = _textAsset.text.Split("\n"[0]);
        // The season id is the text before the first '-' of the level name, e.g. "2-7" gives
        // background "Background2" and SeasonId 2.
        LoadBackground(GameController.LoadLevelName.Split('-')[0]);

        for (int i = 0; i < _level.Length; i++)
        {
            // A line can carry several tags and each matching tag spawns separately, but the tag
            // is only removed for the matching branch, so other tags stay in the parsed text.
            if (_level[i].Contains("[FUE]"))
            {
                UnityEngine.Object FUE = Resources.Load("Prefabs/FUE/" + _level[i].Replace("[FUE]", string.Empty).Trim());
                if (FUE != null) Instantiate(FUE);
            }

            if (_level[i].Contains("[S]"))
            {
                // The folder passed here differs from the tag for triggers ("TriggerSystems");
                // "[SP]" items share the decorations parent.
                Spawn(_level[i].Replace("[S]", string.Empty).Trim(), _staticLevelParent
                      , "StaticLevel");
            }

            if (_level[i].Contains("[E]"))
            {
                Spawn(_level[i].Replace("[E]", string.Empty).Trim(), _environmentParent
                      , "Environment");
            }

            if (_level[i].Contains("[O]"))
            {
                Spawn(_level[i].Replace("[O]", string.Empty).Trim(), _obstaclesParent
                      , "Obstacles");
            }

            if (_level[i].Contains("[T]"))
            {
                Spawn(_level[i].Replace("[T]", string.Empty).Trim(), _triggersParent
                      , "TriggerSystems");
            }

            if (_level[i].Contains("[D]"))
            {
                Spawn(_level[i].Replace("[D]", string.Empty).Trim(), _decorationsParent
                      , "Decorations");
            }

            if (_level[i].Contains("[SP]"))
            {
                Spawn(_level[i].Replace("[SP]", string.Empty).Trim(), _decorationsParent,
                        "SpecialItems");
            }
        }
    }
}
