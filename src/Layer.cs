using UnityEngine;

public class Layer : MonoBehaviour
{
    public int id;
    public int priority;

    /// <summary>
    /// Unity does not call constructors on MonoBehaviour components it creates, so these fields are
    /// only set this way when the constructor is invoked directly.
    /// </summary>
    public Layer(int identity, int prio){
        this.id = identity;
        this.priority = prio;
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
