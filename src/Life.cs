/*
 * Tracks hit points. take_Damage subtracts, clamps at zero and calls die, which acts only once.
 * die triggers the death animation and schedules destruction after waitTilDie. For the player it
 * also shows dieObject and freezes time, and it removes any EnemigoSeguimiento component. heal
 * adds life, capped at the starting value when hasMaxLife is set.
 */
using UnityEngine;

public class Life : MonoBehaviour
{
    [SerializeField] bool hasMaxLife;
    int maxLife;
    [SerializeField] int life;
    [SerializeField] float waitTilDie;
    Animator anim;
    bool alive = true;
    [SerializeField] bool isPlayer;
    [SerializeField] GameObject dieObject;
    private void Awake()
    {
        anim = GetComponent<Animator>();
        maxLife = life;
    }

    public int get_Life()
    {
        return life;
    }

    public void take_Damage(int damage)
    {
        // Negative amounts are flipped, so take_Damage(-5) still removes 5.
        if (damage < 0) { damage = -damage; }

        life -= damage;
        if (life <= 0)
        {
            life = 0;
            die();
        }
    }

    void die()
    {
        

        if (alive)
        {
            if (anim != null)
            {
                anim.SetTrigger("die");
            }
            Destroy(this.gameObject, waitTilDie);
            alive = false;
            if (isPlayer)
            {
                dieObject.SetActive(true);
                Time.timeScale = 0;
            }
            if(this.gameObject.GetComponent<EnemigoSeguimiento>() != null)
            {
                Destroy(this.gameObject.GetComponent<EnemigoSeguimiento>());
            }
        }
    }

    public void heal(int life)
    {
        this.life += life;

        if(this.life > maxLife && hasMaxLife)
        {
            this.life = maxLife;
        }
    }
}
