/*
 * Moves an object by its transform toward a random point and picks a new point every
 * tiempoCambioDireccion seconds. A downward raycast on capaTerreno keeps the object's height on
 * the ground.
 */
using UnityEngine;
using System;

public class MovimientoAleatorio : MonoBehaviour
{
    public float velocidad = 3f;
    public float rangoMovimiento = 10f;
    public float tiempoCambioDireccion = 2f;
    public LayerMask capaTerreno;

    private Vector3 destino;
    private float tiempoUltimoCambio;

    void Start()
    {
        CambiarDestino();
    }

    void Update()
    {
        if (Time.time - tiempoUltimoCambio > tiempoCambioDireccion)
        {
            CambiarDestino();
        }

        MoverHaciaDestino();
    }

    void CambiarDestino()
    {
        // The point is chosen within rangoMovimiento of the world origin on X and Z, not around
        // the current position.
        destino = new Vector3(
            UnityEngine.Random.Range(-rangoMovimiento, rangoMovimiento),
            transform.position.y, // Mantiene la altura actual
            UnityEngine.Random.Range(-rangoMovimiento, rangoMovimiento)
        );
        AjustarAlturaTerreno();
        tiempoUltimoCambio = Time.time;
    }

    void MoverHaciaDestino()
    {
        // Movement stops within 0.1 units of the point, and the object then stays still until the
        // next pick.
        if (Vector3.Distance(transform.position, destino) > 0.1f)
        {
            Vector3 direccion = (destino - transform.position).normalized;
            transform.Translate(direccion * velocidad * Time.deltaTime, Space.World);
            AjustarAlturaTerreno();
        }
    }

    void AjustarAlturaTerreno()
    {
        RaycastHit hit;
        // The ray starts at a height of 100, so ground above that height is not found and the
        // height stays unchanged.
        if (Physics.Raycast(new Vector3(transform.position.x, 100f, transform.position.z), Vector3.down, out hit, Mathf.Infinity, capaTerreno))
        {
            transform.position = new Vector3(transform.position.x, hit.point.y, transform.position.z);
        }
    }
}
