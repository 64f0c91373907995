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
        GameObject design = new GameObject(monster.name + "Design");
        design.transform.position = position;
        design.transform.localScale = scale;
        new GameObject("Shadow").transform.SetParent(design.transform, false);
        new GameObject("Body").transform.SetParent(design.transform, false);
        return design;
    }
}
