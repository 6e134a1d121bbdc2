using UnityEngine;

public class GetCoinsNO : MonoBehaviour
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
    }
}
