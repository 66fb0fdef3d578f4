/*
 * Scrolls the object along x by speed each second. Once x reaches PontoDeDestino or less, it jumps
 * back to PontoOriginal, so the loop only triggers when speed is negative.
 */
using UnityEngine;

public class MoveBackground : MonoBehaviour
{
    public float  speed;
    private float x;
    public float PontoDeDestino;
    public float PontoOriginal;
    void Start()
    {
        
    }

    void Update()
    {
        x = transform.position.x;
        x += speed * Time.deltaTime;
        transform.position = new Vector3(x,transform.position.y,transform.position.z);
        if (x <= PontoDeDestino )
        {
            x = PontoOriginal;
            transform.position = new Vector3(x,transform.position.y,transform.position.z);
        }
         
    }
}
