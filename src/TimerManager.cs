/*
 * Keeps a shared list of Timer objects: the getTimer overloads create and register them, and
 * update, when called, drops any Timer whose isDispose is true and calls update on the rest.
 * clearAllTimer and removeTimer stop timers and take them off the list. Instance lazily creates
 * one shared manager.
 */
using UnityEngine;
using System.Collections.Generic;

public class TimerManager
{   
    private List<Timer> timerList = new List<Timer> ();
    public void clearAllTimer(){
        if(timerList != null || timerList.Count>0){
            for (int i = 0; i < timerList.Count; i++) {
                if(timerList[i]!=null){
                    timerList[i].stop();
                    timerList[i]  = null;
                }
            }
        }
        timerList.Clear ();
    }
    //实例化一个延迟计时器
    public Timer getTimer(int delay){
        Timer timer = new Timer (delay,0);
        timerList.Add (timer);
        return timer;
    }
    //实例化一个次数计时器
    public Timer getTimer(float delay, int count ){
        Timer timer = new Timer (delay,count);
        timerList.Add (timer);
        return timer;
    }

    public void removeTimer(Timer timer)
    {
        if (timer != null&&timerList!=null)  //将要释放的timer不为空 而且 timerlist不为空
        { 
            if (timerList.Contains(timer)) //是否包含该对象
            {       
                timer.stop();             
                timerList.Remove(timer);
            }
        } 
    }

    public void update(){
        for (int i = 0; i < timerList.Count; i++) {
            if(timerList[i].isDispose()){
                // Stepping back after RemoveAt keeps the next timer, which has shifted into this
                // slot, from being skipped.
                timerList.RemoveAt(i);
                i--;
                continue;
            }
            timerList[i].update();
        }
    }

    private static TimerManager _instance ; 
	
    public static TimerManager Instance {
        get{ 
            // Created on first access; the setter can replace or clear it.
            if (_instance == null) {
                _instance = new TimerManager() ;
            }
            return _instance;
        }
        set{ 
            _instance = value;
        }
    }
}
