using UnityEngine;

public class ScrollImage : MonoBehaviour
{
    public float scrollSpeed;
    private int polovicaSirkyObrazka;
    private Vector2 startPos;

    // Start is called before the first frame update
    void Start()
    {
       startPos = transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        float newPos = Mathf.Repeat(Time.time * scrollSpeed, Screen.width);
        transform.position =startPos + Vector2.right *newPos;
    }
}
