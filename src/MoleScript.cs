/*
 * Moves the rival mole. While designer.goldData has entries, a coroutine started on enable waits a
 * delay set by difficulty and picks a random gold entry. It raises the mole from below that gold
 * and removes the gold from both designer lists. It then adds to the mole's count, reports
 * progress, asks LevelSpecific for a winner and sinks the mole out of view. A paused game skips a
 * round, and a completed level ends the loop. One animator is on the mole in play and a second is
 * on a GUI copy that shows the level result.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MoleScript : MonoBehaviour
{
    public List<Designer.CollectableData> moleTraversingList = new List<Designer.CollectableData>();

    public GameObject mole, guiMole;
    public GameObject moleObj;
    Animator moleGameplayAnimator;
    Animator moleGUIAnimator;

    public Designer designer;
    public float moleSpeed;

    RaycastHit hInfo;

    GameObject goldObj;

    Vector3 molePos;

    bool collectGold;

    void Awake()
    {       
        // The mole's count is reset before any EatGold round, so its progress starts at zero;
        // designer and its levelSpecific must already be assigned here.
        designer.levelSpecific.moleGoldCount = 0;
       
        moleGameplayAnimator = mole.GetComponent<Animator>();
        moleGUIAnimator = guiMole.GetComponent<Animator>();
    }

    void OnEnable()
    {
        // Unity stops a component's coroutines when its object is deactivated, so each enable
        // starts a new loop.
        StartCoroutine("EatGold");
    }
    IEnumerator EatGold()
    {
        // Checked only at the start of each round; if goldData is empty on enable, nothing runs.
        while (designer.goldData.Count>0)
        {
            // The delay shrinks as difficulty nears maxDifficulty: with max 5 and difficulty 3,
            // each round waits 2 seconds.
            yield return new WaitForSeconds((designer.maxDifficulty - designer.difficulty));

            if (MonoSingleton<GameStateManager>.Instance.isPaused)
            {
                // Goes back to the loop test, so while paused the loop only waits out the delay
                // again.
                continue;
            }
            else if (designer.levelSpecific.levelComplete)
            {
                yield break;
            }
                                       
            // The int Range excludes its upper bound, so every gold entry can be picked.
            int goldIndex = Random.Range(0, designer.goldData.Count);
            
            Designer.CollectableData g = designer.goldData[goldIndex];

            Vector3 goldPos = g.obj.transform.position;

            mole.gameObject.SetActive(true);
            moleGameplayAnimator.SetBool("Digging", true);

            // The int Range returns 1 or 2, so the mole faces 180 or 0 degrees with equal odds.
            int moleFace = Random.Range(1, 3);

            if (moleFace == 1)
            {                
                mole.transform.rotation = Quaternion.Euler(mole.transform.eulerAngles.x, 180, mole.transform.eulerAngles.z);
            }
            else
            {                
                mole.transform.rotation = Quaternion.Euler(mole.transform.eulerAngles.x, 0, mole.transform.eulerAngles.z);
            }

            // The mole stops 0.2 above the gold.
            molePos = new Vector3(goldPos.x, goldPos.y + 0.2f,goldPos.z);

            // The mole starts one full renderer height (twice extents.y) below its target, so it
            // rises into view.
            mole.transform.position = new Vector3(molePos.x, molePos.y - (moleObj.renderer.bounds.extents.y * 2), molePos.z);

            // Speed is at least 2, so the Lerp factor per frame never falls below 2 times the
            // frame time.
            if (moleSpeed < 2)
            {
                moleSpeed = 2;
            }

            // Each frame Lerp covers a share of the remaining gap (about 3.3% at speed 2 and 60
            // fps). The mole never quite arrives, so the 0.1 limit ends the rise.
            while (Mathf.Abs(mole.transform.position.y - molePos.y) > 0.1)
            {
                mole.transform.position = Vector3.Lerp(mole.transform.position, molePos, Time.deltaTime * moleSpeed);
                yield return null;
            }

            MonoSingleton<GameStateManager>.Instance.soundManager.PlaySingleShot(MonoSingleton<GameStateManager>.Instance.soundManager.moleDig);
            // The gold is hidden and removed from goldData and from the static collectableList, so
            // no later round can take it.
            g.obj.SetActive(false);

            designer.goldData.Remove(g);
            Designer.collectableList.Remove(g);

            MonoSingleton<GameStateManager>.Instance.soundManager.PlaySingleShot(MonoSingleton<GameStateManager>.Instance.soundManager.gold);

            Vector3 particlePos = new Vector3(goldPos.x, goldPos.y + 0.1f, goldPos.z);
            MonoSingleton<GameStateManager>.Instance.inputHandler.dg.showDustParticles(particlePos, designer.levelSpecific.diggingParticles, designer.levelSpecific.poolDustParticles);
            Instantiate(designer.levelSpecific.goldDustParticles, new Vector3(particlePos.x, particlePos.y, particlePos.z), Quaternion.identity);

            // The count goes up before CheckWinner, so the gold just taken counts toward the win.
            designer.levelSpecific.moleGoldCount++;
            // The float cast keeps the fraction: 3 of an objective of 10 gives 30.
            MonoSingleton<GameStateManager>.Instance.updateMoleProgress(((float)designer.levelSpecific.moleGoldCount / MonoSingleton<GameStateManager>.Instance.levelObjective) * 100);
            designer.levelSpecific.CheckWinner();

            // After the grab the mole keeps rising, to within 0.075 of its target.
            while (Mathf.Abs(mole.transform.position.y - molePos.y) > 0.075f)
            {
                mole.transform.position = Vector3.Lerp(mole.transform.position, molePos, Time.deltaTime * moleSpeed);
                yield return null;
            }

            // The mole sinks to extents.y times dimY plus 2 below its target. The end point is
            // worked out again each frame from the current bounds.
            while (Mathf.Abs(mole.transform.position.y - (molePos.y - (moleObj.renderer.bounds.extents.y * designer.dimY) - 2)) > 0.01)
            {
                Vector3 pos1 = mole.transform.position;

                Vector3 pos2 = new Vector3(molePos.x, molePos.y - (moleObj.renderer.bounds.extents.y * designer.dimY) - 2, molePos.z);

                mole.transform.position = Vector3.Lerp(pos1, pos2, Time.deltaTime * moleSpeed);
                yield return null;
            }

            // The mole stays hidden until the next round activates it.
            mole.gameObject.SetActive(false);                       
        }
    }

    public void PlayLevelEndAnimation(bool result)
    {
        // Result is set before LevelEnd, so the GUI animator has the outcome when the level-end
        // change starts.
        moleGUIAnimator.SetBool("Result", result);
        moleGUIAnimator.SetBool("LevelEnd", true);
    }
    public void PlayDiveAnimation(){
        // TriggerParticles clears this flag when the mole touches its trigger.
        moleGameplayAnimator.SetBool("Dive", true);
    }
}
