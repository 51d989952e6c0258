using UnityEngine;
using UnityEngine.SceneManagement;

public class MapController : MonoBehaviour
{
    /// <summary>
    /// Only the first instance is kept; a later one in another scene leaves the static pointing at
    /// the earlier one.
    /// </summary>
    public static MapController instance;

    private void Awake()
    {
       
        if (instance == null)
        {
            instance = this;
        }
    }

    // Start is called before the first frame update
    void Start()
    {
       
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void BackToLogin()
    {
        CGui.Instance.ShowLogin();
    }
}
