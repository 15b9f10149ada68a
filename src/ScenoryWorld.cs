using UnityEngine;

[System.Serializable]
public class ScenoryWorld
{
    /// <summary>
    /// Set by SetManager; Move calls it for a new world, so SetManager must run before Move while
    /// newScenory is true.
    /// </summary>
    private ScenoryManager manager;
    
    public bool newScenory;

    [SerializeField] public string worldName;
    [SerializeField] public GameObject[] scenoryObjects;
    [SerializeField] public GameObject[] borderObjects;
    public GroundTexture[] groundTextures;
	public int startAtFootMark;
    public bool used;
    
    public void SetManager(ScenoryManager scenoryManager)
    {
        manager = scenoryManager;
    }

    //Makes all the scenory objects disappear.
    public void Disable()
    {
        for (int i = 0; i < scenoryObjects.Length; i++)
        {
            // Parks the object at z = -60, the start point Initiate also uses, before hiding it.
            scenoryObjects[i].transform.position = new Vector3(0, 0, -60);
            scenoryObjects[i].SetActive(false);
        }
    }

    public void Initiate()
    {
        for (int i = 0; i < scenoryObjects.Length; i++)
        {
            scenoryObjects[i].SetActive(true);
            scenoryObjects[i].transform.position = new Vector3(0, 0, -60);
        }
    }

    //Sets objects to z = 0, used on the default world
    public void SetDefault()
    {
        for (int i = 0; i < scenoryObjects.Length; i++)
        {
            scenoryObjects[i].SetActive(true);
            scenoryObjects[i].transform.position = new Vector3(0, 0, 0);
        }
    }

    public void SetMoveTexture(bool b)
    {
        for (int i = 0; i < groundTextures.Length; i++)
        {
            groundTextures[i].SetEnable(b);
        }
    }

    public void Move(Vector2 move)
    {
        // Stays true only while every object is below z = -10; any object reaching -10 clears it.
        bool checkIfOut = true;

        for (int i = 0; i < scenoryObjects.Length; i++)
        {
            // The move maps x to x and y to z, leaving height unchanged. From z = -60, five moves
            // with move.y = 10 reach -10 and trigger completion.
            scenoryObjects[i].transform.position += new Vector3(move.x, 0, move.y);
            if (newScenory)
            {
                if (scenoryObjects[i].transform.position.z >= -10f)
                {
                    checkIfOut = false;
                }
            }
        }

        if (!checkIfOut && newScenory)
        {
            // Fires on every Move call while the condition holds and newScenory stays true.
            manager.TransitionComplete();
        }
    }
}
