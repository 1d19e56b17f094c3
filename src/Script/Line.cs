using UnityEngine;

public class Line : MonoBehaviour
{

    /// <summary>
    /// The logical point of this segment. InputManager measures spacing and angles from this value
    /// rather than from the transform.
    /// </summary>
    public Vector3 originPosition;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Zangeki(GameObject obj)
    {
        GameObject ken = Instantiate(obj);
        ken.transform.localPosition = gameObject.transform.localPosition;
    }
}
