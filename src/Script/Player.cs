/*
 * Moves the player right by a fixed 0.2 units per frame and tracks three hit points. Each enemy
 * contact hides one HP icon and takes one point, and reaching zero calls GameSystem.GameOver.
 */
using System.Collections.Generic;
using UnityEngine;

public class Player : MonoBehaviour
{

    public int playerHP;

    const int MaxHp = 3;

    const float moveSpeed = 0.2f;

    [SerializeField]
    List<GameObject> hpList;

    // Use this for initialization
    void Start()
    {
        playerHP = MaxHp;
    }

    // Update is called once per frame
    void Update()
    {
        MovePlayer();
    }


    void MovePlayer()
    {
        transform.localPosition += new Vector3(moveSpeed, 0, 0);
    }

    public Vector3 ReturnPosition()
    {
        return transform.localPosition;
    }

    public float ReturnLocalPositionX()
    {
        return transform.localPosition.x;
    }

    void DamageHP()
    {
        Debug.Log("ダメージをくらいました" + playerHP);
        playerHP--;
        // playerHP is decremented first, so it indexes the icons from 2 down to 0; hpList needs at
        // least three entries.
        hpList[playerHP].SetActive(false);
        if (playerHP == 0)
        {
            GameSystem.I.GameOver();
        }
    }


    private void OnTriggerEnter2D(Collider2D c)
    {

        // The playerHP > 0 check ignores hits after zero, so GameOver is called only once from
        // here.
        if (c.tag == "Enemy" && playerHP > 0)
        {
            Debug.Log("enemyとあたりました");
            DamageHP();
        }
    }
}
