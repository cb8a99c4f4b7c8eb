/*
 * Builds a level scene from a text resource when the component starts. Start clears unused memory,
 * and LoadLevel reads the level file named by GameController.LoadLevelName, creates the season
 * background, and then walks the file line by line. Each line is sorted by its bracketed tags:
 * [FUE] lines create an unparented prefab if one exists, and the other tags pass the line to Spawn
 * with a prefab folder and one of five parent transforms. Spawn reads name, position, rotation and
 * scale, creates the prefab, and for some object names or the SpecialItems folder copies the extra
 * settings after a ':' into that object's script. UpdateParents must run before any Spawn call,
 * because the parent fields start out null.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public class LevelLoader : MonoBehaviour
{
    /// <summary>
    /// Containers that spawned objects are placed under, filled from named scene objects by
    /// UpdateParents.
    /// </summary>
    private Transform _staticLevelParent;
    private Transform _environmentParent;
    private Transform _obstaclesParent;
    private Transform _triggersParent;
    private Transform _decorationsParent;

    /// <summary>
    /// Lines of the current level file.
    /// </summary>
    private String[] _level;
    /// <summary>
    /// Scratch values used by Spawn. Each is overwritten for the base transform and again for every
    /// coordinate pair in the settings, so none carries state from one object to the next.
    /// </summary>
    private String[] _xy;
    private Vector3 _position;
    private Vector3 _rotation;
    private Vector3 _scale;

    // Use this for initialization
    void Start ()
    {
        // Forces a collection and unloads assets that are no longer referenced before the level's
        // prefabs are loaded from Resources.
        System.GC.Collect();
        Resources.UnloadUnusedAssets();
        LoadLevel(GameController.LoadLevelName);
    }

    /// <summary>
    /// Expects a trimmed line such as "Rock|1.5,-2|90|1", with optional extra settings after a ':'.
    /// That example loads Prefabs/&lt;objType&gt;/Rock and places it at (1.5, -2, 0), rotated 90
    /// degrees about Z, with scale (1, 1, 1); only the X scale comes from the line. Missing fields
    /// or non-numeric text throw, which stops the rest of LoadLevel.
    /// </summary>
    private void Spawn(String line, Transform parent, String objType)
    {
        String[] sections = line.Split(':');
        String[] fields = sections[0].Split('|');
        String objName = fields[0];
        _xy = fields[1].Split(',');
        // InvariantCulture makes '.' the decimal separator whatever the device locale, so "1.5" is
        // read as one and a half on every device.
        _position = new Vector3(float.Parse(_xy[0], CultureInfo.InvariantCulture),
                                float.Parse(_xy[1], CultureInfo.InvariantCulture), 0);
        _rotation = new Vector3(0, 0, float.Parse(fields[2], CultureInfo.InvariantCulture));
        _scale = new Vector3(float.Parse(fields[3], CultureInfo.InvariantCulture), 1, 1);

        GameObject obj = (GameObject)Instantiate(Resources.
                                       Load("Prefabs/" + objType + "/" + objName));
        obj.name = objName;
        obj.transform.position = _position;
        obj.transform.eulerAngles = _rotation;
        obj.transform.localScale = _scale;
        // Setting the parent after the world position keeps that world position, because Unity's
        // parent setter preserves the world transform.
        obj.transform.parent = parent;

        // sections[1] exists only when the line contains a ':'; anything after a second ':' is
        // ignored.
        if (line.Contains(":"))
        {
            // Settings are separated by '|', and their meaning depends on the object's name.
            String[] settings = sections[1].Split('|');
            if (objName == "LeverBridge" || objName == "LeverBridgeA")
            {
                BridgeMain script = obj.
                        GetComponent<BridgeMain>();
                // For both bridges, settings[0..2] give position, rotation and scale for
                // LPos/LRot/LSc, and settings[3..5] give the same for TPos/TRot/TSc, so six
                // entries are required.
                _xy = settings[0].Split(',');
                _position = new Vector3(float.Parse(_xy[0], CultureInfo.InvariantCulture),
                                        float.Parse(_xy[1], CultureInfo.InvariantCulture), 0);
                
                script.LPos = _position;
                script.LRot = float.Parse(settings[1], CultureInfo.InvariantCulture);
                script.LSc = float.Parse(settings[2], CultureInfo.InvariantCulture);

                _xy = settings[3].Split(',');
                _position = new Vector3(float.Parse(_xy[0], CultureInfo.InvariantCulture),
                                        float.Parse(_xy[1], CultureInfo.InvariantCulture), 0);
                script.TPos = _position;
                script.TRot = float.Parse(settings[4], CultureInfo.InvariantCulture);
                script.TSc = float.Parse(settings[5], CultureInfo.InvariantCulture);
            }
            
            if (objName == "PlatformHook")
            {
                PlatformMain script = obj.
                        GetComponent<PlatformMain>();
                // Three x,y pairs, in order: HPos, PPos, DPos.
                _xy = settings[0].Split(',');
                _position = new Vector3(float.Parse(_xy[0], CultureInfo.InvariantCulture),
                                        float.Parse(_xy[1], CultureInfo.InvariantCulture), 0);
                script.HPos = _position;

                _xy = settings[1].Split(',');
                _position = new Vector3(float.Parse(_xy[0], CultureInfo.InvariantCulture),
                                        float.Parse(_xy[1], CultureInfo.InvariantCulture), 0);
                script.PPos = _position;

                _xy = settings[2].Split(',');
                _position = new Vector3(float.Parse(_xy[0], CultureInfo.InvariantCulture), float.Parse(_xy[1], CultureInfo.InvariantCulture), 0);
                script.DPos = _position;
            }

            // Carpet, SPlatform and RopeCage each take two x,y pairs: the first goes to CPos or
            // PPos, and the second to DPos.
            if (objName == "Carpet")
            {
                CarpetMain script = obj.GetComponent<CarpetMain>();
                _xy = settings[0].Split(',');
                _position = new Vector3(float.Parse(_xy[0], CultureInfo.InvariantCulture), float.Parse(_xy[1], CultureInfo.InvariantCulture), 0);
                script.CPos = _position;

                _xy = settings[1].Split(',');
                _position = new Vector3(float.Parse(_xy[0], CultureInfo.InvariantCulture), float.Parse(_xy[1], CultureInfo.InvariantCulture), 0);
                script.DPos = _position;
            }

            if (objName == "SPlatform")
            {
                SPlatformMain script = obj.GetComponent<SPlatformMain>();
                _xy = settings[0].Split(',');
                _position = new Vector3(float.Parse(_xy[0], CultureInfo.InvariantCulture), float.Parse(_xy[1], CultureInfo.InvariantCulture), 0);
                script.PPos = _position;

                _xy = settings[1].Split(',');
                _position = new Vector3(float.Parse(_xy[0], CultureInfo.InvariantCulture), float.Parse(_xy[1], CultureInfo.InvariantCulture), 0);
                script.DPos = _position;
            }

            if (objName == "RopeCage")
            {
                RCMain script = obj.GetComponent<RCMain>();
                _xy = settings[0].Split(',');
                _position = new Vector3(float.Parse(_xy[0], CultureInfo.InvariantCulture), float.Parse(_xy[1], CultureInfo.InvariantCulture), 0);
                script.PPos = _position;

                _xy = settings[1].Split(',');
                _position = new Vector3(float.Parse(_xy[0], CultureInfo.InvariantCulture), float.Parse(_xy[1], CultureInfo.InvariantCulture), 0);
                script.DPos = _position;
            }

            // Chosen by folder rather than by name: any [SP] item with settings gets settings[0]
            // as its GiftType text and settings[1] as an integer GiftId.
            if (objType == "SpecialItems")
            {
                SpecialItem script = obj.GetComponent<SpecialItem>();
                script.GiftType = settings[0];
                script.GiftId = int.Parse(settings[1]);
            }
        }
    }

    private void LoadBackground(String id)
    {
        GameObject obj = (GameObject)Instantiate(Resources.
                                       Load("Backgrounds/Background" + id.Trim()));
        obj.name = "Background";
        LevelController.SeasonId = int.Parse(id);
    }

    private void UpdateParents()
    {
        // GameObject.Find returns only active objects, so if any of these five is missing or
        // inactive, .transform throws and loading stops.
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
        TextAsset textAsset = (TextAsset)Resources.
            Load("Levels/" + level);
        // Splits on the '\n' character. A Windows line ending leaves '\r' on each line, which the
        // Trim in every tag branch removes.
        _level = textAsset.text.Split("\n"[0]);
        // The season id is the text before the first '-' of the level name, e.sections. "2-7" gives
        // background "Background2" and SeasonId 2.
        LoadBackground(GameController.LoadLevelName.Split('-')[0]);

        // The tags are tested independently rather than with else-if, so a line with several tags
        // is handled by each matching branch. "[SP]" does not contain "[S]", so special items
        // never also spawn as static level objects.
        for (int i = 0; i < _level.Length; i++)
        {
            if (_level[i].Contains("[FUE]"))
            {
                // Resources.Load returns null when no prefab matches, so a line with no matching
                // prefab is skipped; these objects get no parent.
                UnityEngine.Object FUE = Resources.Load("Prefabs/FUE/" + _level[i].Replace("[FUE]", string.Empty).Trim());
                if (FUE != null) Instantiate(FUE);
            }

            if (_level[i].Contains("[S]"))
            {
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
                // The [T] tag loads from the TriggerSystems folder, not Triggers.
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
                // Special items load from their own folder but share the decorations parent.
                Spawn(_level[i].Replace("[SP]", string.Empty).Trim(), _decorationsParent,
                        "SpecialItems");
            }
        }
    }
}
