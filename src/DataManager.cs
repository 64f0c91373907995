using UnityEngine;

public class DataManager : MonoBehaviour
{
    public static DataManager Instance;

    public EnemyView EnemyPrefab;

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Makes the design object at that place and size; its child 1 is the body anchor.
    /// </summary>
    public GameObject GetMonsterDesign(GameObject monster, Vector3 position, Vector3 scale)
    {
        throw new System.NotImplementedException();
    }
}
