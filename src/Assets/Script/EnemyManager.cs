/*
 * Spawns one enemy prefab every three seconds until ten have been made, and keeps the spawned
 * enemies in a list. Enemy calls CheckEnemyList as it is destroyed, and GameSystem.GameOver runs
 * once all ten are spawned and none remain.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 敵を管理
/// </summary>
public class EnemyManager : MonoBehaviour {


    /// <summary>
    /// Static instance set in Start; Enemy reaches the manager through it.
    /// </summary>
    public static EnemyManager I;
    List<Enemy> enemy = new List<Enemy>();

    [SerializeField]
    Enemy enemyPrefab;

    [SerializeField]
    Text enemyCountText;

    float totalTime;
    float enemyGenerationTime = 3.0f;
    int generationCount = 10;


	// Use this for initialization
	void Start () {
        I = this;
        totalTime = 0;
        generationCount = 10;
	}
	
	// Update is called once per frame
	void Update () {


        totalTime += Time.deltaTime;
        // The timer restarts after each spawn, so with 3.0 seconds and a count of 10 the last
        // enemy appears after about 30 seconds.
        if (totalTime > enemyGenerationTime && generationCount > 0)
        {
            totalTime = 0;
            generationCount--;
            enemy.Add(Instantiate(enemyPrefab));


        }

   
       
  }


    public void CheckEnemyList(Enemy deleteEnemy)
    {
        for (int i = 0; i < enemy.Count; i++)
        {
            if (deleteEnemy == enemy[i])
            { 
                enemy.Remove(enemy[i]);

                // Game over fires only once spawning has finished; removing the last live enemy
                // while spawns remain does nothing.
                if (generationCount == 0 && enemy.Count == 0)
                {
                    GameSystem.I.GameOver();
                }

            }
        }
     }
}
