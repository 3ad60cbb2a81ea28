/*
 * Shows a detail popup for one item and runs its enhance, identify and remove actions.
 * ShowItemPopup picks a layout index `_typeIdx`: 1 for gems, 2 for unidentified equipment and 0
 * for identified equipment. It fills costs, the success chance, the name and the option lines, and
 * LayoutActive shows the matching layout and icon. OnClickEnhance spends enhance stones, rolls
 * against `_upgradePercent` and, on success, redraws the popup and the cell that opened it.
 * OnClickUnknown starts a tweened slider whose callbacks end in IdentifyComplete, which charges
 * gold, rolls options through SetOption and redraws. `_tweening` gates those callbacks and is
 * cleared on close and on re-enable.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;

public class UIItemInfoPopup : UIPopup
{
    /// <summary>
    /// Item currently shown. ShowItemPopup sets it, and enhancing and identifying change this same
    /// object in place.
    /// </summary>
    public Item _item;
    /// <summary>
    /// Icon images indexed by `_typeIdx`. Entry 2 is tinted black in OnEnable and turned white when
    /// identification finishes.
    /// </summary>
    public Image[] _imgList;

    /// <summary>
    /// Name labels indexed by `_typeIdx`, so each layout writes only its own label.
    /// </summary>
    public Text[] _txtName;
    /// <summary>
    /// Star objects. SetRating activates the first Tier entries and hides the rest.
    /// </summary>
    public Text[] _ratingStarList;

    /// <summary>
    /// Equipment option lines. Index i shows `_item._optionList[i]`, and every line is cleared
    /// before a redraw.
    /// </summary>
    public Text[] _txtOptionList;
    /// <summary>
    /// Gem option lines, one per entry in the gem's SuffixIndex list.
    /// </summary>
    public Text[] _txtGemOptionList;

    public Text _txtType;
    public Text _txtNeedStone;
    public Text _txtPercent;
    public Text _txtRating;

    public Text _needTowerGem;
    /// <summary>
    /// Identification price. It turns red when the price is above the player's gold.
    /// </summary>
    public Text _txtIdentifyGold;

    public GameObject _enhanceBtn;

    /// <summary>
    /// Indexed the same way as `_typeIdx`. After LayoutActive(int), at most one entry is active.
    /// </summary>
    public GameObject[] _layout;     //0 원본 1젬 2 언노운

    /// <summary>
    /// Cell that opened the popup, refreshed after a successful enhance or identify. It is cleared
    /// in OnDisable, so a later ShowItemPopup(item) call without a cell leaves the old cell alone.
    /// </summary>
    public UIItemCell _cell;

    /// <summary>
    /// Set by ShowItemPopup to 0 for identified equipment, 1 for gems and 2 for unidentified items.
    /// It indexes `_imgList`, `_txtName` and `_layout`.
    /// </summary>
    public int _typeIdx;

    /// <summary>
    /// Success chance in percent, compared with a roll from 0 to 100. A value of 0 makes
    /// OnClickEnhance do nothing.
    /// </summary>
    public float _upgradePercent;

    public Sprite _blueBg;

    public Sprite _whiteBg;

    public Sprite _goldBg;

    /// <summary>
    /// OnClickEnhance plays entry 0 on failure and entry 1 on success, and ignores clicks while
    /// either one is playing.
    /// </summary>
    public ParticlePlay[] _particle;

    public ParticlePlay _identifyParicle;

    public Slider _slider;

    public Image _btnImg;
    public Image _itemBg1;
    public Image _itemBg2;

    public Image _btnIdentify;

    /// <summary>
    /// True while the identify slider runs. The sequence callbacks check it, so closing or
    /// re-enabling the popup mid-tween stops them, and the remove and identify clicks are refused
    /// while it is set.
    /// </summary>
    bool _tweening;
    public Sequence _seq;

    public GameObject _identifyIcon;

    /// <summary>
    /// Kills the identify sequence and clears the flag, so any callback still pending returns
    /// without changing the item.
    /// </summary>
    public override void OnCloseFunc()
    {
        _seq.Kill();
        _tweening = false;
    }

    /// <summary>
    /// Builds the identify animation. The slider fills from 0 to 1 linearly over 1.2 s, and then a
    /// callback reveals the icon with a particle and a sound. A callback inserted at 1.7 s, 0.5 s
    /// after the reveal, calls IdentifyComplete. Gold is checked and charged only there.
    /// </summary>
    public void OnIdentifySlider()
    {
        _tweening = true;
        _slider.gameObject.SetActive(true);
        // Greys the identify button while the slider runs. OnEnable restores the green sprite.
        _btnIdentify.sprite = MGRes.instance._grayBtn;
        _seq = DOTween.Sequence();
        _seq.Append(_slider.DOValue(1.0f, 1.2f).SetEase(Ease.Linear));
        _seq.AppendCallback(() =>
        {
            // Returns if the popup was closed or re-enabled after the sequence started.
            if (_tweening == false)
                return;
            _slider.gameObject.SetActive(false);
            _imgList[2].color = Color.white;
            _identifyIcon.SetActive(false);
            _identifyParicle.gameObject.SetActive(true);
            _identifyParicle.playPtcl();
            MGSound._instance.playEff("00_gt_sfx_item_identify");
        }
        );
        // InsertCallback takes an absolute time, so this runs at 1.7 s into the sequence
        // regardless of the appended parts.
        _seq.InsertCallback(1.7f, () =>
        {
            if (_tweening == false)
                return;
            IdentifyComplete();
        }
        );
    }

    /// <summary>
    /// Registers this popup as the global instance, keeps it across scene loads and wires the
    /// enhance button to OnClickEnhance.
    /// </summary>
    public override void Awake()
    {
        GameSceneClass._gUIItemInfoPopup = this;
        DontDestroyOnLoad(gameObject);

        //binding
        _enhanceBtn.GetComponent<Button>().onClick.AddListener(() => OnClickEnhance());
    }

    void OnDisable()
    {
        // Drops the cell so a later popup opened without one does not refresh this cell.
        _cell = null;
    }

    /// <summary>
    /// Resets the identify controls to their starting state each time the popup becomes active:
    /// particles hidden, slider at 0 and hidden, button green, unknown icon black with its overlay
    /// shown, and no tween pending.
    /// </summary>
    public override void OnEnable()
    {
        base.OnEnable();

        _particle[0].gameObject.SetActive(false);
        _particle[1].gameObject.SetActive(false);

        _identifyParicle.gameObject.SetActive(false);
        _slider.value = 0.0f;
        _tweening = false;
        _btnIdentify.sprite = MGRes.instance._greenBtn;
        _imgList[2].color = Color.black;
        _identifyIcon.SetActive(true);
        _slider.gameObject.SetActive(false);
    }

    /// <summary>
    /// Tints both background images with the colour for `_item`'s rating and tier, and shows one
    /// star per tier. For example, Tier 3 activates stars 0 to 2.
    /// </summary>
    void SetRating(eRating _rating)
    {
        _itemBg1.color = Util.GetRatingTextColor(_item.GetRating(), false, DBLoader.GetEquipmentData(_item._iNo).Tier);
        _itemBg2.sprite = _whiteBg;
       _itemBg2.color = Util.GetRatingTextColor(_item.GetRating(), false, DBLoader.GetEquipmentData(_item._iNo).Tier);

        for(int i=0; i< _ratingStarList.Length; i++)
        {
            _ratingStarList[i].gameObject.SetActive(i<= (DBLoader.GetEquipmentData(_item._iNo).Tier - 1));
        }
    }

    void SetTextColor(eRating _rating)
    {
        // Colours only the name label of the current layout.
        _txtName[_typeIdx].color = Util.GetRatingTextColor(_rating, true, DBLoader.GetEquipmentData(_item._iNo).Tier);
    }

    /// <summary>
    /// Shows only layout idx. An idx outside the array hides every layout.
    /// </summary>
    public void LayoutActive(int idx)
    {
        for (int i = 0; i < _layout.Length; i++ )
        {
            _layout[i].SetActive(idx == i);
        }
    }

    /// <summary>
    /// Needs `_typeIdx` and `_item` set first. It starts with the gem layout, and for non-gems
    /// switches to the unknown or equipment layout. Only identified equipment gets rating colours
    /// and stars. The icon for the current layout is then set and sized to its sprite.
    /// </summary>
    public void LayoutActive()
    {
        LayoutActive(1);

        if (_typeIdx != 1)
        {
            if (_item._unknown)
            {
                LayoutActive(2);
            }
            else
            {
                LayoutActive(0);
                SetRating(_item.GetRating());
                SetTextColor(_item.GetRating());
            }
        }

        _imgList[_typeIdx].sprite = MGRes.instance.GetItemSprite(_item._iNo);
        _imgList[_typeIdx].SetNativeSize();
    }

    public void ShowItemPopup(Item item, UIItemCell cell)
    {
        // Stores the cell before delegating, so enhance and identify can refresh it afterwards.
        _cell = cell;
        ShowItemPopup(item);
    }

    /// <summary>
    /// A null item returns without changing anything. The method first decides `_typeIdx` and the
    /// type-specific costs, then activates the popup and layout, and finally fills the type label,
    /// name and option texts for that layout.
    /// </summary>
    public void ShowItemPopup(Item item)
    {
        if (item == null)
            return;

        _item = item;
        // Only gems write `_txtRating`. Clearing it here keeps a previous gem's tier from showing
        // on other items.
        _txtRating.text = string.Empty;

        GameDataEditor.GDEEquipmentData _equipData = DBLoader.GetEquipmentData(item._iNo);

        if (item.GetEquipmentType() == eEquipment.Gem) _typeIdx = 1;
        else
        {
            if (_item._unknown)
            {
                _typeIdx = 2;

                // Price list indexed by Tier - 1, so a tier 1 item uses element 0.
                _txtIdentifyGold.text = string.Format("{0}", DBLoader.itemEtcDts[0].IdentityPrice[DBLoader.GetEquipmentData(_item._iNo).Tier-1]);

                // Colouring only. The gold check is repeated in OnClickUnknown and again in
                // IdentifyComplete.
                if (DBLoader.itemEtcDts[0].IdentityPrice[DBLoader.GetEquipmentData(_item._iNo).Tier-1] > UserData._myRealGold)
                {
                    _txtIdentifyGold.color = Color.red;
                }
                else
                {
                    _txtIdentifyGold.color = Color.white;
                }
            }
            else
            {
                // Stone cost is NeedPrice × (upgradeCnt + 1) × (1 + lab level × UpgradeVal),
                // rounded up. For example, 10 × 2 × (1 + 2 × 0.25) = 30. OnClickEnhance uses the
                // same formula, so the shown and charged costs match.
                int needStone = (int)Math.Ceiling(DBLoader.GetEquipmentData(_item._iNo).NeedPrice * (_item._upgradeCnt+ 1) * (1 + (UserTownData.GetUpgradeCnt("bldg_lab_05") * DBLoader.GetBldgData("bldg_lab_05").UpgradeVal)));
                _txtNeedStone.text = string.Format("{0}", needStone);

                if (needStone > UserData._myRealEnhanceStone)
                {
                    _txtNeedStone.color = Color.red;
                }
                else
                {
                    _txtNeedStone.color = Color.white;
                }

                int iNext = _item._upgradeCnt + 1;
                // The chance drops 10 points per level. Upgrade count 0 gives next level 1 and 90
                // %, and count 4 gives 50 %.
                _upgradePercent =  100 - iNext * 10;

                // From next level 10 on, the formula would give 0 or less, so the fixed
                // UpgradeVal2 is used instead.
                if (iNext >= 10)
                {
                    _upgradePercent = DBLoader.itemEtcDts[0].UpgradeVal2;
                }

                
                // Resets the button to enabled, because a previous capped item may have greyed it.
                _btnImg.sprite = MGRes.instance._blueBtn;
                _enhanceBtn.GetComponent<Button>().interactable = true;

                // With UpgradeMaxCnt of -1, no cap is checked.
                if (_equipData.UpgradeMaxCnt == -1)
                {
                    _txtPercent.text = string.Format(Global.getText("UI_Item_4"), _upgradePercent);
                }
                else if( _item._upgradeCnt >= _equipData.UpgradeMaxCnt)
                {
                    // A chance of 0 is what makes OnClickEnhance ignore clicks, on top of the
                    // disabled button.
                    _upgradePercent = 0;
                    _txtPercent.text = Global.getText("UI_Item_36");
                    _txtNeedStone.text = "0";
                    _btnImg.sprite = MGRes.instance._grayBtn;
                    _enhanceBtn.GetComponent<Button>().interactable = false;
                }
                else
                    _txtPercent.text = string.Format(Global.getText("UI_Item_4"), _upgradePercent);


                // Set last, after the enhance texts are filled.
                _typeIdx = 0;
            }
        }
        


        // Activating first lets OnEnable reset the identify controls when the popup was hidden.
        // When it is already active, as during IdentifyComplete, OnEnable does not run and the
        // white icon stays.
        gameObject.SetActive(true);

        LayoutActive();

        // Types other than these four keep whatever label was shown before.
        switch (item.GetEquipmentType())
        {
            case eEquipment.Weapon:
                _txtType.text = Global.getText("UI_Item_6");
                break;
            case eEquipment.Armory:
                _txtType.text = Global.getText("UI_Item_5");
                break;
            case eEquipment.Accessories:
                _txtType.text = Global.getText("UI_Item_7");
                break;
            case eEquipment.Gem:
                _txtType.text = Global.getText("UI_Item_15");
                break;
        }

        string _name = string.Empty;

        // Enhanced items get a tag such as " +3 " in front of the name. Level 0 gets none.
        if (_item._upgradeCnt != 0)
        {
            _name = string.Format(" +{0} ", _item._upgradeCnt);
        }

        if (Util.GetSystemLanguage() == "KOR")
        {
            _txtName[_typeIdx].text = _name + _item.GetItemData().NameKor;
        }
        else
        {
            _txtName[_typeIdx].text = _name + _item.GetItemData().NameEng;
        }

        if (_typeIdx == 2)
        {
            // Unknown items have their name wrapped in a localized format string.
            _txtName[_typeIdx].text = string.Format(Global.getText("UI_Item_20"), _txtName[_typeIdx].text);
        }

        // When the second option carries a prefix, the name is rebuilt as upgrade tag + prefix +
        // optional suffix + base name. For example, " +2 " + prefix + " " + suffix + " " + name
        // replaces the name set above.
        if (_item._optionList.Count > 1 && _item._optionList[1]._etcIdx != -1)
        {
            GameDataEditor.GDEPrefixData _prefixData = DBLoader.GetPrefixData(_item._optionList[1]._etcIdx);

            if (Util.GetSystemLanguage() == "KOR")
            {
                _name += _prefixData.PrefixKor;
            }
            else
            {
                _name += _prefixData.PrefixEng;
            }

            if (_item._optionList[1]._suffixIdx != -1)
            {
                GameDataEditor.GDESuffixData _suffixData = DBLoader.GetSuffixData(_item._optionList[1]._suffixIdx);
                // A missing suffix record just leaves the suffix word out.
                if(_suffixData != null)
                {
                    if (Util.GetSystemLanguage() == "KOR")
                    {
                        _name = _name + " " + _suffixData.SuffixKor;
                    }
                    else
                    {
                        _name = _name + " " + _suffixData.SuffixEng;
                    }
                }
            }

            if (Util.GetSystemLanguage() == "KOR")
            {
                _name = _name + " " + DBLoader.GetItemData(_item._iNo).NameKor;
            }
            else
            {
                _name = _name + " " + DBLoader.GetItemData(_item._iNo).NameEng;
            }

            _txtName[_typeIdx].text = _name;
        }
        
        if (_typeIdx == 0)
        {
            // Clears every line so lines beyond the option count stay empty.
            for (int i = 0; i < _txtOptionList.Length; i++)
            {
                _txtOptionList[i].text = string.Empty;
            }

            for (int i = 0; i < _item._optionList.Count; i++)
            {
                // All four lookups run for every option, though each branch below uses only some
                // of them.
                GameDataEditor.GDEAbiltiesData _abilData = DBLoader.GetAbilData(_item._optionList[i]._abilIdx);
                GameDataEditor.GDESuffixData _suffixData = DBLoader.GetSuffixData(_item._optionList[i]._suffixIdx);
                GameDataEditor.GDEPrefixData _prefixData = DBLoader.GetPrefixData(_item._optionList[i]._etcIdx);
                GameDataEditor.GDEOptionsData oOption = DBLoader.GetOptionData(_item._optionList[i]._etcIdx);

                string _optionFormat = string.Empty;

                // Abilities 1 and 3 get a leading "+" when the value is positive.
                if(_abilData.Index == 1 || _abilData.Index == 3)
                {
                    if(_item._optionList[i]._value > 0)
                    {
                        _optionFormat = "+";
                    }
                }

                bool bKor = true;
                if (Util.GetSystemLanguage() == "KOR")
                {
                    // The ability text is itself the format string. With a suffix, {0} is the
                    // target name, {1} the value and {2}/{3} the range; without one, {0} is the
                    // value and {1}/{2} the range.
                    _optionFormat += _abilData.Abilties;
                }
                else
                {
                    _optionFormat += _abilData.AbiltiesENG;
                    bKor = false;
                }

                // Option 0 is the base stat. It shows the rolled value plus UpgradeValue ×
                // upgradeCnt, with the range taken from Util.GetItemEqStatRange. For example,
                // value 10 with UpgradeValue 2 at +3 shows 16.
                if (i == 0 && _equipData != null)
                {
                    float fMin = Util.GetItemEqStatRange(_item)[0];
                    float fMax = Util.GetItemEqStatRange(_item)[1];

                    if (_suffixData != null)
                    {
                        _txtOptionList[i].color = Color.white;

                        // Whole-number ranges print the bounds as ints. Otherwise the value uses
                        // "#0.##", so 2.5 prints as "2.5" and 3 as "3".
                        if (fMin % 1 == 0.0f && fMax % 1 == 0.0f)
                        {
                            _txtOptionList[i].text = string.Format(_optionFormat + " <color=silver>[{2} ~ {3}]</color>",
                                bKor ? _suffixData.ItemTarget : _suffixData.ItemTargetEng,
                                (_item._optionList[i]._value + (_equipData.UpgradeValue * _item._upgradeCnt)), (int)fMin, (int)fMax);
                        }
                        else
                        {
                            _txtOptionList[i].text = string.Format(_optionFormat + " <color=silver>[{2} ~ {3}]</color>",
                                bKor ? _suffixData.ItemTarget : _suffixData.ItemTargetEng,
                                (_item._optionList[i]._value + (_equipData.UpgradeValue * _item._upgradeCnt)).ToString("#0.##"), fMin, fMax);
                        }
                    }
                    else
                    {
                        if (fMin % 1 == 0.0f && fMax % 1 == 0.0f)
                        {
                            _txtOptionList[i].text = string.Format(_optionFormat + " <color=silver>[{1} ~ {2}]</color>",
                            (_item._optionList[i]._value + (_equipData.UpgradeValue * _item._upgradeCnt)), (int)fMin, (int)fMax);
                        }
                        else
                        {
                            _txtOptionList[i].text = string.Format(_optionFormat + " <color=silver>[{1} ~ {2}]</color>",
                                (_item._optionList[i]._value + (_equipData.UpgradeValue * _item._upgradeCnt)).ToString("#0.##"), fMin, fMax);
                        }
                    }

                    if (_item._upgradeCnt > 0)
                    {
                        // Appends the upgrade bonus in red. In the example above that is " +6".
                        _txtOptionList[i].text = string.Format("{0} <color=red>+{1}</color>", _txtOptionList[i].text, (_equipData.UpgradeValue * _item._upgradeCnt).ToString("#0.##"));
                    }
                }
                else if (i == 1)
                {
                    // Option 1 comes from the prefix table and shows its raw value with no upgrade
                    // bonus.
                    float fMin = _prefixData.StatRange[0];
                    float fMax = _prefixData.StatRange[1];

                    if (_suffixData != null)
                    {
                        if (fMin % 1 == 0.0f && fMax % 1 == 0.0f)
                        {
                            _txtOptionList[i].text = string.Format(_optionFormat + " <color=silver>[{2} ~ {3}]</color>",
                                bKor ? _suffixData.ItemTarget : _suffixData.ItemTargetEng,
                                _item._optionList[i]._value, (int)fMin, (int)fMax);
                        }
                        else
                        {
                            _txtOptionList[i].text = string.Format(_optionFormat + " <color=silver>[{2} ~ {3}]</color>",
                                bKor ? _suffixData.ItemTarget : _suffixData.ItemTargetEng,
                                _item._optionList[i]._value.ToString("#0.##"), fMin, fMax);
                        }
                    }
                    else
                    {
                        if (fMin % 1 == 0.0f && fMax % 1 == 0.0f)
                        {
                            _txtOptionList[i].text = string.Format(_optionFormat + " <color=silver>[{1} ~ {2}]</color>", _item._optionList[i]._value, (int)fMin, (int)fMax);
                        }
                        else
                        {
                            _txtOptionList[i].text = string.Format(_optionFormat + " <color=silver>[{1} ~ {2}]</color>",
                                _item._optionList[i]._value.ToString("#0.##"), fMin, fMax);
                        }
                    }

                }
                else if (i > 1 && oOption != null)
                {
                    // Options from index 2 on take their range from the option table. When that
                    // lookup is null, the line stays empty. Whether the target placeholder is used
                    // follows oOption.SuffixIndex.
                    float fMin = oOption.StatRange[0];
                    float fMax = oOption.StatRange[1];

                    if (oOption.SuffixIndex != -1)
                    {
                        if (fMin % 1 == 0.0f && fMax % 1 == 0.0f)
                        {
                            _txtOptionList[i].text = string.Format(_optionFormat + " <color=silver>[{2} ~ {3}]</color>",
                                bKor ? _suffixData.ItemTarget : _suffixData.ItemTargetEng,
                                _item._optionList[i]._value, (int)fMin, (int)fMax);
                        }
                        else
                        {
                            _txtOptionList[i].text = string.Format(_optionFormat + " <color=silver>[{2} ~ {3}]</color>",
                                bKor ? _suffixData.ItemTarget : _suffixData.ItemTargetEng,
                                _item._optionList[i]._value.ToString("#0.##"), fMin, fMax);
                        }

                    }
                    else
                    {
                        if (fMin % 1 == 0.0f && fMax % 1 == 0.0f)
                        {
                            _txtOptionList[i].text = string.Format(_optionFormat + " <color=silver>[{1} ~ {2}]</color>", _item._optionList[i]._value, (int)fMin, (int)fMax);
                        }
                        else
                        {
                            _txtOptionList[i].text = string.Format(_optionFormat + " <color=silver>[{1} ~ {2}]</color>",
                                _item._optionList[i]._value.ToString("#0.##"), fMin, fMax);
                        }
                    }
                    


                }
            }
        }
        else if (_typeIdx == 1)
        {
            for (int i = 0; i < _txtGemOptionList.Length; i++)
            {
                _txtGemOptionList[i].text = string.Empty;
            }

            // Gem layout: the description comes from the gem record rather than from rolled
            // options.
            GameDataEditor.GDEGemData _gemData = DBLoader.GetGemData(_item._iNo);

            if (Util.GetSystemLanguage() != "KOR")
            {
                _needTowerGem.text = _gemData.DescENG;
            }
            else
            {
                _needTowerGem.text = _gemData.DescKOR;
            }

            // Writes one line per gem suffix. Every line uses the same ability format, and line i
            // shows StatRange[i].
            for (int i = 0; i < _gemData.SuffixIndex.Count; i++)
            {
                _txtRating.text = _gemData.Tier.ToString();
                GameDataEditor.GDESuffixData _suffixData = DBLoader.GetSuffixData(_gemData.SuffixIndex[i]);
                GameDataEditor.GDEAbiltiesData _abilData = DBLoader.GetAbilData(_gemData.AbilitiesIndex);

                bool bKOR = true;
                if (Util.GetSystemLanguage() != "KOR")
                {
                    bKOR = false;
                }

                _txtGemOptionList[i].text = "+" + string.Format(bKOR ? _abilData.Abilties : _abilData.AbiltiesENG,
                    bKOR ? _suffixData.ItemTarget : _suffixData.ItemTargetEng, _gemData.StatRange[i].ToString("#0.##"));

            }

        }
    }

    /// <summary>
    /// Ignores clicks when the chance is 0 or a result effect is still playing. It recomputes the
    /// cost with the formula from ShowItemPopup. If the player can pay, the stones are spent before
    /// the roll, so a failure still costs them. Otherwise a notice is shown.
    /// </summary>
    public void OnClickEnhance()
    {
        if (_upgradePercent == 0.0f || _particle[1]._particle.isPlaying || _particle[0]._particle.isPlaying)
            return;

        int needStone = (int)Math.Ceiling(DBLoader.GetEquipmentData(_item._iNo).NeedPrice * (_item._upgradeCnt + 1) * (1 + (UserTownData.GetUpgradeCnt("bldg_lab_05") * DBLoader.GetBldgData("bldg_lab_05").UpgradeVal)));
        if (needStone <= UserData._myRealEnhanceStone)
        {
            GameSceneClass._gUiCurrency.UpdateEnhanceStone(-needStone, true);
            // Recolours the cost against the current stone count, so the label turns red if
            // another attempt can't be paid.
            _txtNeedStone.text = string.Format("{0}", needStone);

            if (needStone > UserData._myRealEnhanceStone)
                _txtNeedStone.color = Color.red;
            else
                _txtNeedStone.color = Color.white;

            // The integer Range excludes its max, so rand runs from 0 to 100. A 90 % chance
            // succeeds for rand 0 to 89, which is 90 of 101 outcomes.
            int rand = UnityEngine.Random.Range(0, 101);
            if (_upgradePercent > rand)
            {
                // Raises the level, then ShowItemPopup recomputes the cost, chance, name and
                // option texts for the new level.
                _item._upgradeCnt++;
                ShowItemPopup(_item);
                if(_cell != null)
                { 
                    _cell.SetItem(_item);

                }

                // Redraws the equipment board so the new level shows there too.
                GameSceneClass._gUIItemBoard._uiEquipment.UpdateEquipment();
                MGSound._instance.playEff("00_gt_sfx_item_smelt_success");
                GameSceneClass._gUiRoot.ShowSimpleAlert(Global.getText("UI_Item_21"));

                // Hides the other result effect so only one plays.
                _particle[0].gameObject.SetActive(false);
                _particle[1].gameObject.SetActive(true);
                _particle[1].playPtcl();
            }
            else
            {
                MGSound._instance.playEff("00_gt_sfx_item_smelt_fail");
                GameSceneClass._gUiRoot.ShowSimpleAlert(Global.getText("UI_Item_22"));

                _particle[1].gameObject.SetActive(false);
                _particle[0].gameObject.SetActive(true);
                _particle[0].playPtcl();
            }
        }
        else
        {
            GameSceneClass._gUiRoot.ShowSimpleAlert(Global.getText("UI_Item_35"));
        }
    }

    public void OnClickRemoveItem()
    {
        // Refused while identification is animating.
        if (_tweening)
            return;
        OnClose();
        
        MGSound._instance.playEff("fx_click_02");

      
        // Items with `_rating` 0 are removed at once. Others go through the confirmation popup,
        // which calls the same board callback.
        if (_item._rating == 0)
        {
            GameSceneClass._gUIItemBoard.CallBackRemoveItem(_item);
        }
        else
        {
            GameSceneClass._gUIItemRemovePopup.Init(_item, GameSceneClass._gUIItemBoard.CallBackRemoveItem);
        }

    }

    public void OnClickUnknown()
    {
        if (_tweening)
            return;

        // Checks the price before starting the animation. IdentifyComplete checks it again,
        // because gold can change during the 1.7 s tween.
        int needgold = DBLoader.itemEtcDts[0].IdentityPrice[DBLoader.GetEquipmentData(_item._iNo).Tier - 1];

        if (needgold <= UserData._myRealGold)
        {
            OnIdentifySlider();
        }
        else
        {
            GameSceneClass._gUiRoot.ShowSimpleAlert(Global.getText("UI_Item_35"));
        }
        
    }

    public void IdentifyComplete()
    {
        // Cleared first so the remove and identify clicks work again, whether or not the payment
        // succeeds.
        _tweening = false;
        int needgold = DBLoader.itemEtcDts[0].IdentityPrice[DBLoader.GetEquipmentData(_item._iNo).Tier - 1];

        if (needgold <= UserData._myRealGold)
        {
            // Gold is charged here, at the end of the animation, not when the click happens.
            GameSceneClass._gUiCurrency.UpdateGold(-needgold, true);

            _item._unknown = false;
            // SetOption appends the rolled options to `_optionList`.
            SetOption(_item);

            // Redraws with `_unknown` now false, so ShowItemPopup switches to the equipment layout
            // with `_typeIdx` 0.
            ShowItemPopup(_item);
            UIActScale(eUIAct.ScaleIn);

            if (_cell != null)
            {
                _cell.SetItem(_item);

            }
        }
        else
        {
            GameSceneClass._gUiRoot.ShowSimpleAlert(Global.getText("UI_Item_35"));
        }
    }

    /// <summary>
    /// Rolls OptionCount[rank] + 1 options and appends them. Option 0 is the base stat with a
    /// random suffix, option 1 a prefix, and the rest come from the option table. The rank index is
    /// the rating's position in RankRange, or 0 when it is absent. For example, a rating at index 1
    /// with OptionCount[1] = 2 gives three options.
    /// </summary>
    public void SetOption(Item item,bool tutorial = false)
    {
        GameDataEditor.GDEEquipmentData _gdeEquipData = DBLoader.GetEquipmentData(item._iNo);

        if (_gdeEquipData != null)
        {
            int iRankIdx = 0;

            if (_gdeEquipData.RankRange.Contains(item._rating))
            {
                iRankIdx = _gdeEquipData.RankRange.IndexOf(item._rating);
            }

            int iOptionCount = _gdeEquipData.OptionCount[iRankIdx];

            for (int i = 0, iMax = iOptionCount + 1; i < iMax; i++)
            {
                int _abilIdx = 0;
                int _suffixIdx = 0;
                int _etcIdx = 0;
                float _value = 0f;

                float _min = 0f;
                float _max = 0f;

                sItemOption opt = new sItemOption();

                if (i == 0)
                {
                    _min = Util.GetItemEqStatRange(item)[0];
                    _max = Util.GetItemEqStatRange(item)[1];
                    _suffixIdx = _gdeEquipData.SuffixIdxList[UnityEngine.Random.Range(0, _gdeEquipData.SuffixIdxList.Count)];
                    // Tutorial items always get the same fixed suffix instead of a random one.
                    if (tutorial)
                        _suffixIdx = 205;

                    _abilIdx = _gdeEquipData.AbilitiesIndex;
                }
                else if (i == 1)
                {
                    int iCnt = 0;
                    GameDataEditor.GDEPrefixData prefixData = null;
                    while (true)
                    {
                        // The integer Range excludes its max, so ids 101 to 135 are drawn.
                        prefixData = DBLoader.GetPrefixData(UnityEngine.Random.Range(101, 136));
                        GameDataEditor.GDEAbiltiesData abilData = DBLoader.GetAbilData(prefixData.AbilitiesIndex);

                        // The counter is checked before the acceptance test. After 101 rejected
                        // draws, the 102nd draw is kept without checking rank or ability data.
                        if (iCnt > 100)
                        {
                            print("100 프리픽스");
                            break;
                        }

                        // Accepts a prefix only if it allows the item's rating and its ability
                        // record exists with a Desc.
                        if (prefixData.RequireRank.Contains(item._rating) && abilData != null && abilData.Desc != null)
                            break;

                        iCnt++;
                    }

                    _abilIdx = prefixData.AbilitiesIndex;
                    _suffixIdx = prefixData.SuffixTargetIndex;
                    _etcIdx = prefixData.Index;
                    _min = prefixData.StatRange[0];
                    _max = prefixData.StatRange[1];
                }
                else
                {
                    int iCnt = 0;
                    GameDataEditor.GDEOptionsData optionData = null;
                    while (true)
                    {
                        // Draws option ids 301 to 336 and uses the same retry and cap as the
                        // prefix loop.
                        optionData = DBLoader.GetOptionData(UnityEngine.Random.Range(301, 337));
                        GameDataEditor.GDEAbiltiesData abilData = DBLoader.GetAbilData(optionData.AbilitiesIndex);


                        if (iCnt > 100)
                        {
                            print("100 옵션");
                            break;
                        }
                        if (optionData.RequireRank.Contains(item._rating) && abilData != null && abilData.Desc != null)
                            break;

                        iCnt++;
                    }

                    _abilIdx = optionData.AbilitiesIndex;
                    _suffixIdx = optionData.SuffixIndex;
                    _etcIdx = optionData.Index;
                    _min = optionData.StatRange[0];
                    _max = optionData.StatRange[1];

                }

                
                // Whole-number ranges roll an integer including the max: 5 to 10 can give any of 5
                // through 10. Other ranges roll a float between the bounds.
                if (_min % 1 == 0.0f && _max % 1 == 0.0f)
                {
                    _value = UnityEngine.Random.Range((int)_min, (int)_max + 1);
                }
                else
                {
                    _value = UnityEngine.Random.Range(_min, _max);
                }

                // Ability 25 ignores the range. Range(1, 3) returns 1 or 2, so the value is 2.5 or
                // 3 with equal odds.
                if (_abilIdx == 25)
                {
                    int iRand = UnityEngine.Random.Range(1, 3);
                    _value = iRand == 1 ? 2.5f : 3f;
                }

                
                opt.SetOption(_abilIdx, _suffixIdx, _etcIdx, _value);
                item._optionList.Add(opt);
            }
        }
    }
}
