/*
 * Runs timed random events for the current sector. After a short start delay, a coroutine rolls
 * every delay seconds while no event is active. A hit enables enemy spawning, makes an objective,
 * closes the hermetic door, turns on tagged effects and raises the frost distortion target.
 * EventOff undoes this and starts the short and long countdowns that Update drives. Events started
 * within the short window are counted, and the third is refused until the cooldown clears the
 * count; when the long countdown expires, the next roll is forced to hit.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class EventController : MonoBehaviour
{
    public bool Event;
    public int currentEvent;
    int randomNumber;
    /// <summary>
    /// The roll's upper bound is exclusive, so 8 gives values 1 to 7, a one in seven chance per
    /// roll.
    /// </summary>
    int randomNumberLimit=8;
    int randomNumberLimitDefault;
    float delay=10;
    GameObject gameDataProgress;
    GameObject enemySpawner;
    GameObject objectiveSpawner;
    GameObject hermeticDoor;
    GameObject[] eventFX;
    public GameObject frostScreen;
    float frostScreenDistortion;
    float frostScreenDistortionCur;
    float changeSpeed=0.25f;
    int eventCountShort;
    bool canTimerShort;
    float timerShort;
    float currentTimerShort;
    bool canTimerCooldown;
    float timerCooldown;
    float currentTimerCooldown;
    bool canTimerLong;
    float timerLong;
    float currentTimerLong;
    GameObject scoreBoard;

	// Use this for initialization
	void Awake ()
    {
        scoreBoard = GameObject.FindWithTag("ScoreBoard");
    }


	IEnumerator  Start () 
    {
        gameDataProgress=GameObject.FindWithTag("GameDataProgress");
        enemySpawner=GameObject.FindWithTag("EnemySpawner");
        objectiveSpawner=GameObject.FindWithTag("ObjectiveSpawner");
        randomNumberLimitDefault=randomNumberLimit;
        // With delay 10 the short, cooldown and long windows are 20, 40 and 60 seconds.
        timerShort=delay*2;
        currentTimerShort=timerShort;
        timerCooldown=delay*4;
        currentTimerCooldown=timerCooldown;
        timerLong=delay*6;
        currentTimerLong=timerLong;
        // This needs enemySpawner found above; scoreBoard is already set because Awake runs before
        // Start.
        EventOff();
        //Wait before making event
        yield return new WaitForSeconds(3);
        // Sectors that are multiples of 5, such as 10, get no events, while a sector such as 7
        // starts the loop.
        if(gameDataProgress.GetComponent<GameDataProgress>().currentProgress!=5 && gameDataProgress.GetComponent<GameDataProgress>().currentProgress%5!=0) StartCoroutine(MakeEvent());
    }

    public void Update()
    {
        if(canTimerShort)
        {
            currentTimerShort-=Time.deltaTime;
            if(currentTimerShort<=0)
            {
                canTimerShort=false;
                currentTimerShort=timerShort;
            }
        }
        if(canTimerCooldown)
        {
            currentTimerCooldown-=Time.deltaTime;
            if(currentTimerCooldown<=0)
            {
                canTimerCooldown=false;
                currentTimerCooldown=timerCooldown;
                eventCountShort=0;
            }
        }
        if(canTimerLong)
        {
            currentTimerLong-=Time.deltaTime;
            if(currentTimerLong<=0)
            {
                canTimerLong=false;
                currentTimerLong=timerLong;
                // Random.Range(1,2) can only return 1, so the next roll always starts an event.
                randomNumberLimit=2;
            }
        }
        // At changeSpeed 0.25 and 60 frames a second, each frame closes about 0.4% of the
        // remaining gap, so the frost eases in and out over several seconds.
        frostScreenDistortion=Mathf.Lerp(frostScreenDistortion,frostScreenDistortionCur,Time.deltaTime*changeSpeed);
        if(frostScreenDistortion<0) frostScreenDistortion=0;
        if(frostScreenDistortion>128) frostScreenDistortion=128;
        frostScreen.renderer.material.SetFloat("_BumpAmt",frostScreenDistortion);
    }

    //Make more events as game progresses
    public  IEnumerator MakeEvent () 
    {
        while(true)
        {
            if(!Event) RandomEvent();
            yield return new WaitForSeconds(delay);
        }
    }

    public void RandomEvent()
    {
        randomNumber=UnityEngine.Random.Range(1,randomNumberLimit);
        if(randomNumber==1) EventOn();
    }

    public void EventOn()
    {
        // Only events started while the short countdown runs are counted; at the third, the
        // cooldown starts and the event is refused.
        if(canTimerShort) eventCountShort+=1;
        if(eventCountShort>=3) canTimerCooldown=true;
        if(eventCountShort<3)
        {
            Event=true;
            randomNumberLimit=randomNumberLimitDefault;
            enemySpawner.GetComponent<EnemyController>().canSpawn=true;
            objectiveSpawner.GetComponent<ObjectiveController>().MakeObjective();
            hermeticDoor=GameObject.FindWithTag("HermeticDoor");
            hermeticDoor.GetComponent<HermeticDoorController>().DoorClose();//Close hermetic door
            eventFX=GameObject.FindGameObjectsWithTag("EventEffect");
            foreach(GameObject FX in eventFX) FX.GetComponent<EventEffectController>().canFX=true;//Turn on FX
            frostScreenDistortionCur=128;
        }
    }

    public void EventOff()
    {
        Event=false;
        enemySpawner.GetComponent<EnemyController>().canSpawn=false;
        eventFX=GameObject.FindGameObjectsWithTag("EventEffect");
        foreach(GameObject FX in eventFX) FX.GetComponent<EventEffectController>().canFX=false;//Turn off FX
        frostScreenDistortionCur=0;
        // A countdown still running keeps its remaining time, because only its expiry resets it to
        // full.
        canTimerShort=true;
        canTimerLong=true;
        if(scoreBoard!=null) scoreBoard.GetComponent<ScoreController>().eventCount=currentEvent;
    }
}
