using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps a list of game events, updating each one whose start time has passed and retiring those
/// that report done.
/// </summary>
public class EventManager
{
	protected List<BBaseEvent> mEventList = new List<BBaseEvent>();
    protected List<BBaseEvent> mTobeRemoved = new List<BBaseEvent>();

	public EventManager()
	{

	}

	public void AddEvent(BBaseEvent e)
	{
		mEventList.Add(e);
	}

	public void Update()
    {
        mTobeRemoved.Clear();
		// Count is re-read on every pass, so an event added during another event's Update is also
		// updated in this same pass.
		for (int i = 0; i < mEventList.Count; ++i)
		{
			if (Time.time > mEventList[i].StartTime)
			{
				mEventList[i].Update();
			}

			if (mEventList[i].IsDone)
			{
				mTobeRemoved.Add(mEventList[i]);
			}
		}

        for (int i = 0; i < mTobeRemoved.Count; ++i)
        {
            mTobeRemoved[i].OnExit();
            mEventList.Remove(mTobeRemoved[i]);
        }
	}
}
