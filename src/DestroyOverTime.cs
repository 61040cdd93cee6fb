using UnityEngine;

public class DestroyOverTime : MonoBehaviour
{
    public float timeToDestroy;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        timeToDestroy -= Time.deltaTime;
        if (timeToDestroy <= 0f)
        {
            Destroy(gameObject);
        }
    }
}
