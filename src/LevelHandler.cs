/*
 * Places a set of cans for each round and manages one randomly chosen explosive can. Each round
 * picks a texture from a shuffled order, then turns the cans back on one by one. Every two seconds
 * or less it checks whether all cans have fallen and reports this to the game state manager. The
 * shared fallen counts live in cdkCanHandler, and ResetCanAttendence resets them.
 */
using UnityEngine;
using System.Collections;

public class LevelHandler : MonoBehaviour 
{
	[SerializeField]
	private int canNumber;
	public int CanNumber {get{return this.canNumber;}}
    [SerializeField]
    /// <summary>缶の数だけオブジェクトを持っておく</summary>
	private cdkCanHandler[] mCanBehaviour;

    [SerializeField]
    /// <summary>缶テクスチャなど受け取ってもいいのだが。あまり変更する必要がないだろう</summary>
    Material[] CanTextures;

    /// <summary>テクスチャを選択する</summary>
    int texIndex;

    int ExplosiveIndex;
    bool canPlaceExplosive;
    
    /// <summary>
    /// Static fields, so every LevelHandler shares the same texture order and position in it.
    /// </summary>
    private static int materialIndex = 0;
    private static int[] materialOrder = new int[8];
    Cdk_GameStateManager refGM;

    bool flgCheckTen;


    /// <summary>
    /// オブジェクトの初期化処理
    /// </summary>
	void Awake () 
    {
		refGM =Cdk_GameStateManager.Instance;
        ShuffleMaterialOrder();
	}
	
    /// <summary>暫定：ちょっと間をおいて設置トライアド</summary>
	void Start () 
    {
        ResetCanAttendence();
        // Explosive placement is allowed only after three seconds. Until then, the
        // ResetCanAttendence call above places no explosive can.
        Invoke("EnableExplosionPlacement" ,3.0f);
	}
    public void ResetCanAttendence()
    {
        cdkCanHandler.Reset();
        for(int index =0;index <mCanBehaviour.Length;index++)
        {
            mCanBehaviour[index].ResetAttendence();
        }

        if(canPlaceExplosive)
        {
            mCanBehaviour[ExplosiveIndex].IsExposive =false;
            // Random.Range with int bounds gives 0 to 9, reduced modulo the can count. With 10
            // cans, every index can be chosen.
            ExplosiveIndex =Random.Range(0,10) % mCanBehaviour.Length;
            // Tries up to three more picks while the chosen can has already fallen.
            for(int index =3;mCanBehaviour[ExplosiveIndex].isFallen && index >0;index--)
            {
                ExplosiveIndex =Random.Range(0,10) % mCanBehaviour.Length;
            }
            // If every pick hit a fallen can, canPlaceExplosive stays true, so the next reset
            // tries again.
            if(!mCanBehaviour[ExplosiveIndex].isFallen)
            {
                mCanBehaviour[ExplosiveIndex].IsExposive =true;
                canPlaceExplosive =false;
                // CanTextures[0] marks the explosive can, so the round textures use indices 1 to
                // 7.
                mCanBehaviour[ExplosiveIndex].GetComponent<Renderer>().material =CanTextures[0];
                Invoke ("EnableExplosionPlacement" ,Random.Range(5.0f,30.0f));
            }
        }
    }
    public void EnableExplosionPlacement()
    {
        // Clears the current explosive can before placement is allowed again.
        mCanBehaviour[ExplosiveIndex].IsExposive =false;
        canPlaceExplosive =true;
    }
    public void DisableExplosionPlacement()
    {
        canPlaceExplosive =false;
        CancelInvoke("EnableExplosionPlacement");
    }

    public void ShuffleMaterialOrder()
    {
        materialIndex =0;
        int tempNumber, getRandom;
        // Fills slots 0 to 6 with texture indices 1 to 7, then shuffles them by swapping each
        // early slot with a later one.
        for(int i=0;i<7;i++)
        {
            materialOrder[i] =i+1;
        }

        for(int i=0;i<6;i++)
        {
            getRandom =Random.Range(i +1, 6);
            tempNumber =materialOrder[i];
            materialOrder[i] =materialOrder[getRandom];
            materialOrder[getRandom] =tempNumber;
        }
    }

    /// <summary>次の回が始まるので再配置処理を走らせる</summary>
    public IEnumerator Arrangecan ()
    {
        int index =0;
        // Stops any pending placement so no can is marked explosive while the cans are rearranged.
        DisableExplosionPlacement();
        texIndex =materialOrder[materialIndex];
        // Wraps after seven rounds, so the order repeats until it is shuffled again.
        materialIndex =(materialIndex+1)%7;
        for(int i=0;i<mCanBehaviour.Length; i++)
        {
            mCanBehaviour[i].gameObject.SetActive(false);
            mCanBehaviour[i].gameObject.GetComponent<Renderer>().material =CanTextures[texIndex];
        }
        //一定間隔置きに全ての缶オブジェクトを有効化してくゾ
        while(index <mCanBehaviour.Length)
        {
            // Turns on one can every 0.01 seconds rather than all at once.
            yield return new WaitForSeconds(0.01f);
            mCanBehaviour[index].gameObject.SetActive(true);
            mCanBehaviour[index].enabled =true;
            mCanBehaviour[index].Init();
            index++;
        }
        ResetCanAttendence();
        flgCheckTen =false;
        // Stops any running check before restarting it, so only one loop is active.
        StopCoroutine("CheckTen");
        flgCheckTen =true;
        StartCoroutine("CheckTen");
        refGM.setState(Cdk_eGameState.Resume);
    }
    /// <summary>全ての缶を倒せばゲーム的には成功にしとくゾ</summary>
    public IEnumerator CheckTen()
    {
        // Each pass lowers the interval by the frame time, never below one second. At about 0.016
        // seconds per frame, it reaches one second after about 63 checks.
        float interval =2.0f;
        while(flgCheckTen)
        {
            yield return new WaitForSeconds(interval);
            if(cdkCanHandler.totalFallenCount  ==CanNumber)
            {
                refGM.CheckGameCondition(cdkCanHandler.totalFallenCount, cdkCanHandler.turnFallenCount);
                flgCheckTen =false;
            }
            interval -=Time.deltaTime;
            if(interval <1.0f)
            {
                interval =1.0f;
            }
        }
    }

    /// <summary>[判定を別オブジェクトに委ねるか?]倒れた空き缶の数でゲームクリアを判定する</summary>
    public bool CheckAllCanDown(int argCountBox)
    {
        // For example, 10 fallen cans out of 10 returns true.
        if(argCountBox >=CanNumber)
        {
            return true;
        }
        return false;
    }

    void OnDestroy()
    {
        // Cancels any pending EnableExplosionPlacement call on this destroyed object.
        CancelInvoke();
    }
}
