/*
 * Loads the food prefab from Resources once in Start and spawns 150 copies as children of this
 * object.
 */
using UnityEngine;

public class FoodManager : MonoBehaviour
{
    private GameObject food;
    private int maxCount = 150;

    void Start()
    {
        food = Resources.Load("Prefab/food", typeof(GameObject)) as GameObject;
        for (int i = 0; i < maxCount; i++)
        {
            GameObject go = Instantiate(food, transform);
            // Copying the prefab name drops the "(Clone)" suffix Unity adds to instances.
            go.name = food.name;
            go.transform.localScale = new Vector3(1, 1, 1);
        }
    }
}
