/*
 * Sets up one level button from its object name, written "season-level", compared against that
 * season's completed count. Completed levels show one icon, the next level shows an unlocked icon,
 * and later levels show locked images and ignore clicks. Clicking an open level needs at least one
 * life. Without lives it opens the lives popup; with lives it stores the level name and loads the
 * Level scene.
 */
using UnityEngine;

public class LevelSelectButton : MonoBehaviour
{
    private UITexture _texture;

    private UITexture _background;

    private int _level;

    private bool _locked;

    void Start ()
    {
        // On first activation Start runs after OnEnable, so _texture is already found here. The
        // offset is applied once, not on every enable.
        _texture.transform.localPosition += new Vector3(6, -5);
    }

    void OnEnable()
    {
        _texture = transform.Find("Image").GetComponent<UITexture>();
        _background = GetComponent<UITexture>();
        // A name such as "2-7" gives season "2" and level 7. A name without a dash or a numeric
        // second part throws here.
        _level = int.Parse(name.Split('-')[1]);
        switch (name.Split('-')[0])
        {
            case "1":
                // With 5 completed, levels 1 to 5 get the done icon and level 6 gets the unlocked
                // icon. From level 7 on, 5 + 2 <= level holds, so those buttons are locked.
                if (GameController.S1LevelsCompleted >= _level)
                {
                    _texture.mainTexture = Resources.Load<Texture2D>("Images/UI/LevelItems/111");
                }
                if (GameController.S1LevelsCompleted + 2 <= _level)
                {
                    _locked = true;
                }
                if (GameController.S1LevelsCompleted + 1 == _level)
                {
                    _texture.mainTexture = Resources.Load<Texture2D>("Images/UI/LevelItems/unlocked");
                }
                if (GameController.S1LevelsCompleted + 1 < _level)
                {
                    _texture.mainTexture = Resources.Load<Texture2D>("Images/UI/LevelItems/locked");
                    _background.mainTexture = Resources.Load<Texture2D>("Images/UI/LevelSelectMenu/levelbuttonlocked");
                }
                break;
            case "2":
                if (GameController.S2LevelsCompleted >= _level)
                {
                    _texture.mainTexture = Resources.Load<Texture2D>("Images/UI/LevelItems/111");
                }
                if (GameController.S2LevelsCompleted + 2 <= _level)
                {
                    _locked = true;
                }
                if (GameController.S2LevelsCompleted + 1 == _level)
                {
                    _texture.mainTexture = Resources.Load<Texture2D>("Images/UI/LevelItems/unlocked");
                }
                if (GameController.S2LevelsCompleted + 1 < _level)
                {
                    _texture.mainTexture = Resources.Load<Texture2D>("Images/UI/LevelItems/locked");
                    _background.mainTexture = Resources.Load<Texture2D>("Images/UI/LevelSelectMenu/levelbuttonlocked");
                }
                break;
        }
    }

    void OnClick()
    {
        if (!_locked)
        {
            // With zero or fewer lives the level does not load, and the popup is told it was
            // opened from level select.
            if(LivesManager.Instance.Lives <= 0)
            {
                UIGetLivesPopup.Show("level_select");
                return;
            }
            // The button name, such as "1-6", is kept on GameController for use after the Level
            // scene loads.
            GameController.LoadLevelName = name;
            GameController.LoadSceneName = "Level";
            transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
            Application.LoadLevel("Level");
        }
    }
}
