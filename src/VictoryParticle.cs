using UnityEngine;

/// <summary>
/// Falls along Direction at Speed and is destroyed once below the screen.
/// </summary>
public class VictoryParticle : MonoBehaviour
{
    public Vector3 Direction;
    public float Speed;

    void Update()
    {
        transform.localPosition += Direction * Speed * Time.deltaTime;
        if (transform.localPosition.y < -150f)
        {
            Destroy(gameObject);
        }
    }
}
