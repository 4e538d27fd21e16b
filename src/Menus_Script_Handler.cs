using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Main menu: the coin texts and the level buttons unlocked so far.
/// </summary>
public class Menus_Script_Handler : MonoBehaviour
{
    public Text[] totalCoins_Text;
    public Button[] levelButtons;

    public static Menus_Script_Handler msh;

    void Awake()
    {
        msh = this;
    }

    void Start()
    {
        // The loading screen that follows the menu shows hints.
        Hint_Populate_Data.enableHints = true;
        updateAllCoins();
        levelCheck();
    }

    public void updateAllCoins()
    {
        for (int i = 0; i < totalCoins_Text.Length; i++)
        {
            totalCoins_Text[i].text = MyStoreHandler.myStoreInstance.getTotalCoins().ToString();
        }
    }

    public void levelCheck()
    {
        for (int i = 0; i < levelButtons.Length; i++)
        {
            levelButtons[i].interactable = i <= PlayerPrefs.GetInt("unlockLevel");
        }
    }
}
