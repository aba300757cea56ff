/*
 * Drives the car-picking menu. Arrow clicks move a browsing index through four cars. Each car is
 * shown by enabling one model and filling three colour swatches. Select, Buy and swatch clicks act
 * on the car at that index. The browsing index, the chosen car and the unlocked flags are static,
 * so they outlive this component, and other code reads and writes them through the static setters
 * and getters. Show must run after Awake, which fills the per-car texture and colour lookups that
 * later calls index.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class CarMenuPanel : MonoBehaviour {

    //References
    private MenuPanel menu;
    private ShopPanel shop;
    private Animator anim;

    //Car
    private static int CarNum = 0;
    /// <summary>
    /// Index of the chosen car; only SetSelectedCarNum writes it, and UpdateButtons compares
    /// against it for the button label.
    /// </summary>
    private static int SelectedCar = 0;

    [SerializeField]
    private GameObject[] CarsObj;
    [SerializeField]
    private Material[] CarsMats;
    [SerializeField]
    private Texture[] CarOneTextures;
    [SerializeField]
    private Texture[] OtherCarsTextures;
    [SerializeField]
    private GameObject[] CheckSigns;

    /// <summary>
    /// Keyed by car index 0 to 3; each entry needs at least three textures, one per swatch.
    /// </summary>
    private Dictionary<int, Texture[]> TexturesDict = new Dictionary<int, Texture[]> ();
    private Dictionary<int, Color[]> ColorsDict = new Dictionary<int, Color[]> ();

    [Space]
    [SerializeField]
    private Button Left;
    [Space]
    [SerializeField]
    private Button Right;

    [Space]
    [SerializeField]
    private Color[] CarOneColors;
    [SerializeField]
    private Color[] CarTwoColors;
    [SerializeField]
    private Color[] CarThreeColors;
    [SerializeField]
    private Color[] CarFourColors;

    [Space]
    [SerializeField]
    private Image[] ColorsImages;

    [Space]
    [SerializeField]
    private GameObject SelectButton;
    [Space]
    [SerializeField]
    private GameObject BuyButton;
    [SerializeField]
    private Text BuyButtonText;
    [SerializeField]
    private Text SelectButtontText;
    [SerializeField]
    private List<int> CarsCost;

    [Space]
    private static List<bool> CarsUnlocked = new List<bool> { true, false, false, false };

    /// <summary>
    /// Maps the prefab type to its index and also moves the browsing index there, so the panel next
    /// opens on the chosen car. Any other type leaves SelectedCar unchanged.
    /// </summary>
    public static void SetSelectedCarNum(GlobalVars.PrefabTypes type) {
        switch (type) {
            case GlobalVars.PrefabTypes.CarOne:
                SelectedCar = 0;
                break;
            case GlobalVars.PrefabTypes.CarTwo:
                SelectedCar = 1;
                break;
            case GlobalVars.PrefabTypes.CarThree:
                SelectedCar = 2;
                break;
            case GlobalVars.PrefabTypes.CarFour:
                SelectedCar = 3;
                break;
        }
        CarNum = SelectedCar;
    }

    public static void SetCarsUnlocked(List<bool> list) {
        CarsUnlocked = list;
    }

    public static List<bool> GetCarsUnlocked() {
        return CarsUnlocked;
    }

    void Awake() {
        //References
        anim = GetComponent<Animator>();
        menu = FindObjectOfType<MenuPanel>();
        shop = FindObjectOfType<ShopPanel>();

        TexturesDict.Add(0, CarOneTextures);
        // Cars 1 to 3 share one texture set, so their swatches pick from the same textures.
        TexturesDict.Add(1, OtherCarsTextures);
        TexturesDict.Add(2, OtherCarsTextures);
        TexturesDict.Add(3, OtherCarsTextures);

        ColorsDict.Add(0, CarOneColors);
        ColorsDict.Add(1, CarTwoColors);
        ColorsDict.Add(2, CarThreeColors);
        ColorsDict.Add(3, CarFourColors);
    }

    public void Show() {
        anim.SetTrigger("Show");

        SelectBuyButton(true);
        ShowCar(CarNum);
        // Runs after ShowCar so the clamped index, check marks and label reflect the car just
        // shown.
        UpdateButtons();
    }

    public void Hide() {
        menu.ShowMenu();
        anim.SetTrigger("Hide");

        SelectBuyButton(false);
    }

    /// <summary>
    /// With Show true, picks Select for an unlocked car and Buy, labelled with its price, for a
    /// locked one; false hides both.
    /// </summary>
    private void SelectBuyButton(bool Show) {
        if (Show) {
            if (CarsUnlocked[CarNum]) {
                SelectButton.SetActive(true);
                BuyButton.SetActive(false);
            }
            else {
                SelectButton.SetActive(false);
                BuyButton.SetActive(true);
                BuyButtonText.text = CarsCost[CarNum].ToString();
            }
        }
        else {
            SelectButton.SetActive(false);
            BuyButton.SetActive(false);
        }
    }

    /// <summary>
    /// Sends the browsed car's prefab type to PlayerManager and saves; an index outside 0 to 3 only
    /// logs an error.
    /// </summary>
    public void Select() {
        switch (CarNum) {
            case 0:
                PlayerManager.SetCarType(GlobalVars.PrefabTypes.CarOne);
                break;
            case 1:
                PlayerManager.SetCarType(GlobalVars.PrefabTypes.CarTwo);
                break;
            case 2:
                PlayerManager.SetCarType(GlobalVars.PrefabTypes.CarThree);
                break;
            case 3:
                PlayerManager.SetCarType(GlobalVars.PrefabTypes.CarFour);
                break;
            default:
                Debug.LogError("Wrong car number, it's: " + CarNum.ToString());
                break;
        }
        UpdateButtons();
        SaveLoadManager.SaveData();
    }

    public void Buy() {
        // On success the car is paid for, unlocked and selected at once; without enough crystals
        // the panel closes and the shop opens instead.
        if (EconomyManager.HaveEnoughCrystals(CarsCost[CarNum])) {
            EconomyManager.Pay(CarsCost[CarNum]);
            CarsUnlocked[CarNum] = true;
            SelectButton.SetActive(true);
            BuyButton.SetActive(false);
            Select();
            AnalysisManager.BoughtCarNum(CarNum);
        }
        else {
            anim.SetTrigger("Hide");
            SelectBuyButton(false);
            shop.Show(false);
        }
    }

    /// <summary>
    /// Relies on the Right arrow being disabled at index 3, since ShowCar indexes CarsObj before
    /// UpdateButtons clamps.
    /// </summary>
    public void RightClick() {
        CarNum += 1;
        ShowCar(CarNum);
        UpdateButtons();
    }

    /// <summary>
    /// Relies on the Left arrow being disabled at index 0, for the same reason as RightClick.
    /// </summary>
    public void LeftClick() {
        CarNum -= 1;
        ShowCar(CarNum);
        UpdateButtons();
    }

    /// <summary>
    /// Re-enables both arrows, then clamps the index and disables the arrow at whichever end it
    /// reached.
    /// </summary>
    private void UpdateButtons() {
        Left.interactable = true;
        Right.interactable = true;
        if (CarNum <= 0) {
            CarNum = 0;
            Left.interactable = false;
        }
        else if (CarNum >= 3) {
            CarNum = 3;
            Right.interactable = false;
        }

        foreach (GameObject item in CheckSigns) {
            item.SetActive(false);
        }
        // Marks the swatch whose texture is the material's current one; e.g. if car 2's material
        // holds OtherCarsTextures[1], only CheckSigns[1] lights up.
        for (int i = 0; i < 3; i++) {
            if (CarsMats[CarNum].mainTexture == TexturesDict[CarNum][i]) {
                CheckSigns[i].SetActive(true);
            }
        }
        if (CarNum == SelectedCar) {
            SelectButtontText.text = "Selected";
        }
        else {
            SelectButtontText.text = "Select";
        }
    }

    /// <summary>
    /// Writes to the material itself, so every renderer using that material shows the new texture.
    /// </summary>
    public void ColorNum(int x) {
        CarsMats[CarNum].mainTexture = TexturesDict[CarNum][x];
        UpdateButtons();
    }

    private void ShowCar(int x) {
        SelectBuyButton(true);
        foreach (GameObject item in CarsObj) {
            item.SetActive(false);
        }
        CarsObj[x].SetActive(true);

        // Swatch colours come from the browsed car's colour array, which needs at least three
        // entries.
        for (int i = 0; i < 3; i++) {
            ColorsImages[i].color = ColorsDict[CarNum][i];
        }
    }
}
