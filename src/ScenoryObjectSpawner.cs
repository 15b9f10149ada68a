/*
 * Spawns prefabCount random scenery prefabs at start and scatters them on one of two x bands taken
 * from the game's bound markers, within 10 units of the spawner on z. Each FixedUpdate moves any
 * object past z 18 back to within 1 unit of the spawner on a freshly chosen band, so a fixed pool
 * of objects is reused.
 */
using UnityEngine;

public class ScenoryObjectSpawner : MonoBehaviour {

    public GameController game;
    public GameObject[] objectPrefabs;
    public GameObject[] objects;
    public int prefabCount = 20;



	void Start () {
        CreateObjects();
	}

    void CreateObjects() {

        objects = new GameObject[prefabCount];

        for (int lc=0;lc< prefabCount; lc++) {
            int index = Random.Range(0, objectPrefabs.Length);
            GameObject obj = Instantiate(objectPrefabs[index]) as GameObject;
            Relocate(obj, true);
            // Each prefab is expected to carry an ObjectMover, which receives the game reference.
            ObjectMover om = obj.GetComponent<ObjectMover>();
            om.SetGame(game);
            objects[lc] = obj;
        }
    }

    void Relocate(GameObject obj, bool initial) {
        // The integer Range excludes its upper bound, giving 0 to 9, so values from 5 up pick the
        // high band half the time.
        int coin = Random.Range(0, 10);

        float zTarg;
        if (initial) {
            zTarg = transform.position.z + Random.Range(-10.0f, 10.0f);
        }
        else {
            zTarg = transform.position.z + Random.Range(-1.0f, 1.0f);
        }
        
        if (coin >= 5) {
            float x = Random.Range(game.boundsHigh.transform.position.x, game.boundsHigh2.transform.position.x);
            Vector3 pos = new Vector3(x, 0, zTarg);
            obj.transform.position = pos;
        }
        else {
            float x = Random.Range(game.boundsLow2.transform.position.x, game.boundsLow.transform.position.x);
            Vector3 pos = new Vector3(x, 0, zTarg);
            obj.transform.position = pos;
        }
    }

    void FixedUpdate () {
	    foreach(GameObject obj in objects) {
            if (obj != null) {
                if (obj.transform.position.z > 18) {
                    Relocate(obj, false);
                }
            }
        }

    }
}
