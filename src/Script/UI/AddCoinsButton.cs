using UnityEngine;

public class AddCoinsButton : MonoBehaviour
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
        MessageWindow.GetInstance().PurchaseDiamonds();
    }
}
