/*
 * Destroys its own game object when OnAnimationFinish is called.
 */
using UnityEngine;

public class Zyuu : MonoBehaviour {

    void OnAnimationFinish()
    {
        
        Destroy(this.gameObject); 
        //pアニメーションの終わったタイミング消してくれるからここに入れる
    }
}
