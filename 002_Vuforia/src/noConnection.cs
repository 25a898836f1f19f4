using UnityEngine;

public class noConnection : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
           		 		Application.LoadLevel("loading");
            
          
        }
    }
}
