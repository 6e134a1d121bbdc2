using UnityEngine;

public class GetCoinsYES : MonoBehaviour
{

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
        MessageWindow.GetInstance().CloseDialog();

        MessageWindow.GetInstance().PurchaseDiamonds();
    }
}
