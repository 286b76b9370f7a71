/*
 * Watches for a collider named "CdkTableBoard" or "TriggerCube" entering this trigger and reports
 * the can's position to the parent handler as fallen. flgOnce marks the first such hit until Reset
 * clears it.
 */
using UnityEngine;

public class CanTrigger : MonoBehaviour 
{
    [SerializeField]
    /// <summary>倒れたことを通知する親のハンドラー</summary>
    private cdkCanHandler myParentHandler;
    /// <summary>一つ目の衝突</summary>
    bool flgOnce;

    Cdk_GameStateManager refGM;
    /// <summary>初期化処理　GameState変数参照が目的</summary>
    void Start () 
    {
        refGM =Cdk_GameStateManager.Instance;
	}

    public void Reset()
    {
        flgOnce =false;
    }
    /// <summary>
    /// 何かが衝突したらトリガーされる
    /// </summary>
    void OnTriggerEnter (Collider other)
    {
        if(other.name =="CdkTableBoard" || other.name =="TriggerCube")
        {
            if(!flgOnce)
            {
                flgOnce =true;
                if(!refGM.FlgHitExplosiveCan)
                {
                }
            }
            // Runs on every matching entry, repeats included, so the handler may receive several
            // reports for one can.
            myParentHandler.SetFallen(transform.position);
        }
    }

}
