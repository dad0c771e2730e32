/*
 * Drives a NavMeshAgent enemy that wanders while idle, chases a spotted target, attacks it up
 * close and heads back toward its spawn point. Update is skipped while an attack coroutine runs.
 * Otherwise it looks for a target using an overlap sphere, a line-of-sight ray and a view cone,
 * and while it has none it picks a random reachable point every tiempoCambioDestino seconds. It
 * chases a found target until within radioFrenado, attacks it, and drops it once it leaves the
 * sphere.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class EnemigoSeguimiento2 : MonoBehaviour
{
    // Start is called before the first frame update

    [Header("FOV Config")]
    [SerializeField] float radioVision;
    [SerializeField] float radioFrenado;
    /// <summary>
    /// The angle is measured on each side of forward, so 60 gives a 120 degree cone.
    /// </summary>
    [SerializeField][Range(0, 180)] float anguloDeVision;

    [Header("General Config")]
    [SerializeField] LayerMask detectLayers;
    [SerializeField] string capaObjetivo;
    [HideInInspector] public Collider objetivo;
    [SerializeField] float esperaRegreso;
    private UnityEngine.AI.NavMeshAgent objectAgent;
    private Vector3 posicionInicial;
    private bool regresando;

    private Animator anim;
    [Header("Movimiento Aleatorio")]
    [SerializeField] private float rangoMovimiento = 10f;
    [SerializeField] private float tiempoCambioDestino = 3f;

    [Header("Atack config")]
    [SerializeField] int damage;
    [SerializeField] int esperaAtaque;
    private bool atacando;
    /// <summary>
    /// Time of the last wander pick. Start sets it, so the first pick waits one full interval.
    /// </summary>
    private float tiempoUltimoCambio;

    void Start()
    {
        tiempoUltimoCambio = Time.time;

    }

    // Update is called once per frame


    void Awake()
    {
        objetivo = null;
        objectAgent = gameObject.GetComponent<NavMeshAgent>();
        posicionInicial = transform.position;
        anim = GetComponent<Animator>();

    }

    void Update()
    {
        if (!atacando)
        {

            if (objetivo == null)
            {
                buscarObjetivo();
                MoverAleatoriamente(); // Si no hay objetivo, se mueve aleatoriamente
            }
            else
            {
                if (anim != null)
                {
                    anim.SetBool("caminando", true);
                }
                dirigirse(objetivo);
                regresando = false;
            }


            // The delayed return and the wander step both set the agent's destination, so
            // whichever call runs later decides where the agent heads.
            if (objetivo == null && !regresando)
            {
                StartCoroutine(VolverAInicio());
                if (anim != null)
                {
                    anim.SetBool("caminando", true);
                }
            }
            else if (anim != null && objetivo == null)
            {
                anim.SetBool("caminando", false);
            }

        buscar(objetivo);
        }
    }
    void MoverAleatoriamente()
    {
        // After tiempoCambioDestino seconds, picks a point up to rangoMovimiento away on X and Z
        // from the current position. For example, with a range of 10 at x = 5, x falls between -5
        // and 15.
        if (Time.time - tiempoUltimoCambio > tiempoCambioDestino)
        {
            // Generar un punto aleatorio dentro del radio
            Vector3 randomPoint = new Vector3(
                Random.Range(-rangoMovimiento, rangoMovimiento) + transform.position.x,
                transform.position.y,
                Random.Range(-rangoMovimiento, rangoMovimiento) + transform.position.z
            );

            NavMeshHit hit;
            // Snaps the point to the nearest NavMesh position within rangoMovimiento. If there is
            // none, no new destination is set.
            if (NavMesh.SamplePosition(randomPoint, out hit, rangoMovimiento, NavMesh.AllAreas))
            {
                objectAgent.SetDestination(hit.position);
            }

            // The timer resets even after a failed sample, so the next try waits another full
            // interval.
            tiempoUltimoCambio = Time.time;
        }
    }

    void dirigirse(Collider Target)
    {

        if (enEsfera(Target) && enConoDeVision(Target))
        {
            if (Vector3.Distance(transform.position, Target.transform.position) >= radioFrenado)
            {
                Debug.DrawRay(transform.position, Target.transform.position - transform.position, Color.green);
                objectAgent.SetDestination(Target.transform.position);
            }
            else
            {
                objectAgent.ResetPath();
                // atacar sets atacando before it yields, so Update stops moving and searching
                // until the attack finishes.
                StartCoroutine(atacar(Target.gameObject.GetComponent<Life>()));
            }
        }

    }
    void buscar(Collider Target)
    {


        if (!enEsfera(Target))
        {
            objetivo = null;
        }
    }

    void buscarObjetivo()
    {
        Collider[] colisionadores = Physics.OverlapSphere(transform.position, radioVision, detectLayers);

        foreach (Collider col in colisionadores)
        {
            Debug.DrawRay(transform.position, col.transform.position - transform.position, Color.red);
        }

        for (int i = 0; i < colisionadores.Length; i++)
        {
            RaycastHit hit;
            // Line-of-sight test: the layer checked belongs to whatever the ray hits first, while
            // the collider that gets stored is the overlapped one.
            if (Physics.Raycast(transform.position, colisionadores[i].transform.position - transform.position, out hit, radioVision)) // Fijarme 2 cosas, si el objeto del raycast = target y si esta en mi campo de vision
            {
                if (hit.collider.gameObject.layer == LayerMask.NameToLayer(capaObjetivo) &&
                enConoDeVision(colisionadores[i]))
                {
                    objetivo = colisionadores[i];
                    
                    // Si encuentra a mi objetivo me voy
                    return;
                }

            }

        }
    }

    bool enEsfera(Collider Target)
    {


        if (Target == null)
        {
            return false;
        }

        // Inside means present in this overlap result, so the target must also be on one of
        // detectLayers.
        Collider[] colisionadoresEnEsfera = Physics.OverlapSphere(transform.position, radioVision, detectLayers);

        foreach (Collider collider in colisionadoresEnEsfera) // Me fijo si en la esfera hay un target 
        {
            if (Target == collider)
            {
                return true;
            }
        }

        return false;
    }

    bool enConoDeVision(Collider Target)
    {
        if (Target == null)
        {
            return false;
        }
        else
        {
            // The less-than is strict, so a target exactly on the cone's edge is not seen.
            return Vector3.Angle(transform.forward, Target.transform.position - transform.position) < anguloDeVision;
        }
    }



    Vector3 Vector(float angulo, float largo)
    {
        angulo += transform.localEulerAngles.y;

        // Turns a yaw in degrees, plus the object's local yaw, into a horizontal vector of length
        // largo, with 0 pointing along +Z.
        return new Vector3(Mathf.Sin(angulo * Mathf.Deg2Rad), 0, Mathf.Cos(angulo * Mathf.Deg2Rad)) * largo;
    }



    private void OnDrawGizmos()
    {
        Debug.DrawLine(transform.position, transform.position + Vector(anguloDeVision, radioVision), Color.blue);
        Debug.DrawLine(transform.position, transform.position + Vector(-anguloDeVision, radioVision), Color.blue);
        Debug.DrawLine(transform.position, transform.position + Vector(anguloDeVision, radioFrenado), Color.red);
        Debug.DrawLine(transform.position, transform.position + Vector(-anguloDeVision, radioFrenado), Color.red);
    }

    private System.Collections.IEnumerator VolverAInicio()
    {
        // regresando is set before the wait, so Update does not start this coroutine again while
        // it waits.
        regresando = true;
        yield return new WaitForSeconds(esperaRegreso);
        objectAgent.SetDestination(posicionInicial);
    }

    private System.Collections.IEnumerator atacar(Life target)
    {
        atacando = true;
        print("inicio");

        if (anim != null)
        {
            anim.SetTrigger("atacando");
        }

        yield return new WaitForSeconds(esperaAtaque);

        print("fin");

        // Damage lands only if the target is still within 1.2 times radioFrenado after the wait,
        // for example 3.6 for a stop distance of 3.
        if (Vector3.Distance(transform.position, target.gameObject.transform.position) <= radioFrenado * 1.2)
        {
            target.take_Damage(damage);
        }

        atacando = false;
    }
}
