/*
 * Keeps four on/off boost choices, all on at first, and shows them as switch sprites with a total
 * price. NotifySwitchClick flips one choice by index 1 to 4, redraws through UpdateSwitchStatus
 * and plays a sound. Any other index changes nothing but still redraws and plays the sound.
 * TotalPrice sums the prices of the selected boosts on every read. Start registers the instance
 * that GetInstance returns and draws the initial state.
 */
using UnityEngine;

public class BoostPanel : MonoBehaviour
{
    bool _scoreFactorSelected = true;

    bool _10SecondsSelected = true;

    bool _brushSelected = true;

    bool _bombSelected = true;

    public UISprite switch1;

    public UISprite switch2;

    public UISprite switch3;

    public UISprite switch4;


    public UILabel totalPriceLabel;


    /// <summary>
    /// Prices for switches 1 to 4 in order. With all four selected, the total is 200 + 200 + 150 +
    /// 150 = 700.
    /// </summary>
    int price1 = 200;

    int price2 = 200;

    int price3 = 150;

    int price4 = 150;

    static BoostPanel _instnace;

    public int TotalPrice
    {
        get
        {
            // Recomputed on each read. For example, with only switches 1 and 3 on: 200 + 150 =
            // 350.
            int price = 0;
            if (_scoreFactorSelected)
            {
                price += price1;
            }

            if (_10SecondsSelected)
            {
                price += price2;
            }

            if (_brushSelected)
            {
                price += price3;
            }

            if (_bombSelected)
            {
                price += price4;
            }

            return price;
        }
    }

    public bool ScoreFactorSelected
    {
        get
        {
            return _scoreFactorSelected;
        }
    }

    public bool MoreSecondsSelected
    {
        get
        {
            return _10SecondsSelected;
        }
    }

    public bool BrushSelected
    {
        get
        {
            return _brushSelected;
        }
    }

    public bool BombSelected
    {
        get
        {
            return _bombSelected;
        }
    }


    // Use this for initialization
    void Start()
    {

        _instnace = this;

        UpdateSwitchStatus();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public static BoostPanel GetInstance()
    {
        return _instnace;
    }

    public void NotifySwitchClick(int index)
    {
    switch (index)
    {
        case 1:
            _scoreFactorSelected = !_scoreFactorSelected;
            break;

        case 2:
            _10SecondsSelected = !_10SecondsSelected;
            break;

        case 3:
            _brushSelected = !_brushSelected;
            break;

        case 4:
            _bombSelected = !_bombSelected;
            break;
    }

        // The redraw happens after the flip, so the sprites and the total label always match the
        // new selection.
        UpdateSwitchStatus();

        MusicManager.GetInstance().PlaySE(19, 2, 1);
    }

    /// <summary>
    /// Sets each sprite to "switchOn" or "switchOff" from its flag, then refreshes the price label.
    /// </summary>
    private void UpdateSwitchStatus()
    {
        if (_scoreFactorSelected)
        {
            switch1.spriteName = "switchOn";
        }
        else
        {
            switch1.spriteName = "switchOff";
        }

        if (_10SecondsSelected)
        {
            switch2.spriteName = "switchOn";
        }
        else
        {
            switch2.spriteName = "switchOff";
        }

        if (_brushSelected)
        {
            switch3.spriteName = "switchOn";
        }
        else
        {
            switch3.spriteName = "switchOff";
        }

        if (_bombSelected)
        {
            switch4.spriteName = "switchOn";
        }
        else
        {
            switch4.spriteName = "switchOff";
        }

        // Marks each sprite as changed so the new sprite name is drawn.
        switch1.MarkAsChanged();
        switch2.MarkAsChanged();
        switch3.MarkAsChanged();
        switch4.MarkAsChanged();


        totalPriceLabel.text = TotalPrice.ToString();
    }
}
