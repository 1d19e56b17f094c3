/*
 * Moves an enemy a fixed step toward the player every frame. When it touches an object tagged
 * Attack or Player, it unregisters itself from EnemyManager and destroys itself.
 */
using UnityEngine;

/// <summary>
/// 敵を管理すう
/// </summary>
public class Enemy : MonoBehaviour
{

    int hp;
    /// <summary>
    /// HEALTH POINT
    /// </summary>
    public int HP
    {
        get
        {
            return hp;
        }
    }


	

	// Use this for initialization
	void Start () {
        hp = 1;
	}
	
	// Update is called once per frame
	void Update () {
        var dir = GameSystem.I.GetPlayerPosition() - this.transform.localPosition;
        // Straight-line distance in the XY plane; z is ignored.
        var dis = Mathf.Sqrt(Mathf.Pow(dir.x, 2) + Mathf.Pow(dir.y, 2));

        float basePower = 0.1f;

        // Dividing by the distance makes every step 0.1 units long at any range, e.g. dir (3,4),
        // dis 5 gives a step of (0.06,0.08).
        transform.localPosition += new Vector3(dir.x * (basePower / dis), dir.y * (basePower / dis), 0);
	}

    public Vector3 GetPosition()
    {
        return gameObject.transform.localPosition;
    }

    private void OnTriggerEnter2D(Collider2D c)
    {

        if (c.tag == "Attack")
        {//攻撃くらった時
            // Unregistering before destroying lets the manager see when the last enemy is gone.
            EnemyManager.I.CheckEnemyList(this);
            Destroy(gameObject);
        }

        if (c.tag == "Player")
        {//プレイヤーにぶつかった時
            EnemyManager.I.CheckEnemyList(this);
            Destroy(gameObject);
        }
    }

 


}
