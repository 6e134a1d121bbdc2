using UnityEngine;

public class SwitchClick : MonoBehaviour
{
    public int index;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnClick()
    {
        BoostPanel.GetInstance().NotifySwitchClick(index);
    }
}
