/*
 * Keeps the ground going by swapping the current ground object for the next stage prefab once the
 * player runs far enough past it. Start finds the object named Ground and records its x. Update
 * then replaces it, alternating between two prefabs, each placed a fixed distance further right.
 * It also lets other scripts read the player position and show game over.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ゲーム全体の動作を管理する
/// </summary>
public class GameSystem : MonoBehaviour {

    public static GameSystem I;


    [SerializeField]
    GameObject stage1Prefab;

    [SerializeField]
    GameObject stage2Prefab;

    [SerializeField]
    Player player;

    [SerializeField]
    Text debugText;

    GameObject nowGround;
    float groundX;
    int groundCount;
    float newGroundGenerationX = 8.0f;

    /// <summary>
    /// Offset past the current ground's x at which the next ground is made.
    /// </summary>
    float judgeX = 4.4f;

	// Use this for initialization
	void Start () {
        I = this;
        nowGround = GameObject.Find("Ground");
        groundX = nowGround.transform.localPosition.x;
	}
	
	// Update is called once per frame
	void Update () {

        if (CheckNecessaryGenerationGround())
        { groundCount++;
        var originPosition = nowGround.transform.localPosition;
        Destroy(nowGround);
        // groundCount starts at 0 and is incremented first, so the first swap uses stage2, the
        // second stage1, and so on.
        if (groundCount % 2 == 1 )
        {
            nowGround = Instantiate(stage2Prefab);
        }
        else
        {
            nowGround = Instantiate(stage1Prefab);
        }

        // Each new ground sits 8 units right of the one it replaced, e.g. a ground at x 0 is
        // swapped when the player passes 4.4, the new one sits at 8, and the next swap comes at
        // 12.4.
        nowGround.transform.localPosition = originPosition + new Vector3(newGroundGenerationX, 0);
        groundX = nowGround.transform.localPosition.x;
        }
	}

    //地面を生成するかどうかを判定する
    bool CheckNecessaryGenerationGround()
    {
        if (player.ReturnLocalPositionX() > judgeX + groundX)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public void LoadScene()
    {
        Application.LoadLevel("prototype");
    }

    public void GameOver()
    {
        debugText.text = "GameOver";
        // Color.clear hides the player sprite without destroying the object, so GetPlayerPosition
        // keeps returning a position.
        player.GetComponent<SpriteRenderer>().color = Color.clear;
    }

    public Vector3 GetPlayerPosition()
    {
        return player.ReturnPosition();
    }
}
