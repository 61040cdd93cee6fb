using UnityEngine;

public class OnMouseOverText : MonoBehaviour
{
    public GameObject boxText;


    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void OnMouseOver()
    {
        boxText.SetActive(true);
    }

    public void OnMouseExit()
    {
        boxText.SetActive(false);
    }
}
