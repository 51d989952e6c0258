using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds a list of map objects; Start does nothing with it yet.
/// </summary>
public class LockController : MonoBehaviour
{
    public List<GameObject> maps;
    
    // Start is called before the first frame update
    void Start()
    {
        
    }

   
}
