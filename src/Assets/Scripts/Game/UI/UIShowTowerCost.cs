/*
 * Shows one tower price, the CostFirst of upgradeDts entry 7, on both the wood and ore labels,
 * turning each red when the player's wood or jewel is below it. It refreshes on enable and through
 * the public method, and does nothing while no game instance exists.
 */
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class UIShowTowerCost : MonoBehaviour
{
    public Text _titleText;
    public Text _towerCostWoodText;
    public Text _towerCostOreText;
    StringBuilder _mySb;

    void Awake()
    {
        _mySb = new StringBuilder();
    }

    void Start()
    {
    }

    void OnEnable()
    {
        refreshTowerCost();
    }

    public void refreshTowerCost()
    {
        if (GameSceneClass._gMGGame == null)
            return;

        // Clearing the shared builder first keeps earlier refreshes from piling up in the text.
        _mySb.Remove(0, _mySb.Length);

        _mySb.AppendFormat("{0}", DBLoader.upgradeDts[7].CostFirst);

        _towerCostWoodText.text = _mySb.ToString();
        _towerCostOreText.text = _mySb.ToString();

        if (UserData._myWood < DBLoader.upgradeDts[7].CostFirst)
        {
            _towerCostWoodText.color = Color.red;
        }
        else
        {
            _towerCostWoodText.color = Color.white;
        }

        if (UserData._myJewel < DBLoader.upgradeDts[7].CostFirst)
        {
            _towerCostOreText.color = Color.red;
        }
        else
        {
            _towerCostOreText.color = Color.white;
        }
    }
}
