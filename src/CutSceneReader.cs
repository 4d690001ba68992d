/*
 * Plays a list of cutscene states against a clock. The constructor sorts the states by start time
 * and records Time.time. Each Play call executes and removes every state that is due, and returns
 * false once the list is empty. Stop freezes that clock.
 */
using System.Collections.Generic;
using UnityEngine;

public class CutSceneReader
{
    public List<CutSceneState> StateList;
    public List<CutSceneState> TimedList;
    public List<CutSceneState> UntaimedList;

    public float _startingTime;
    public float _timer;

    public bool isSkippable = true;
    public bool stop = false;
    private bool audioFadingOut = false;

    public CutSceneReader(List<CutSceneState> startingStatelist)
    {
        StateList = startingStatelist;

        // List.Sort is not stable, so states with equal start times may run in any order.
        StateList.Sort((CutSceneState n1, CutSceneState n2) => { return n1._startingTime.CompareTo(n2._startingTime); });

        _startingTime = Time.time;
    }

    public void Stop(bool _stop, bool affectSkip=true)
    {
        stop = _stop;
        if (affectSkip)
        {
            GameObject.Find("Gui").GetComponent<Gui>().EnableSkipButton(!stop);
        }
    }

    public bool Play()
    {
        // Correzione dovuta alle in/out dal prefab cutscene (salvo dopo debug)
        if (stop) _startingTime += Time.deltaTime;

        // Calcola il nuovo timer
        _timer = Time.time - _startingTime;

        // E' l'ultimo frame e la cutscene è finita
        if (StateList.Count == 0)
        {
            return false;
        }
        // Starts the audio fade once, when only the last state remains and it is due within 2 s.
        if (StateList.Count == 1 && !audioFadingOut && StateList[0]._startingTime <= _timer+2f)
        {
            Ariel.AudioFadeOff();
            audioFadingOut = true;
        }

        // Itera gli stati e sposta, scala, fonde
        while (StateList[0]._startingTime <= _timer)
        {
            StateList[0].Execute();
            StateList.RemoveAt(0);

            if (StateList.Count == 0)
            {
                return false;
            }
        }

        return true;
    }
}
