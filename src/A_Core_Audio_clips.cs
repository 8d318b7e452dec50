/*
 * While nothing plays, each frame times a random real-time wait, then PlayThis plays a clip picked
 * by GetClip.
 */
using UnityEngine;

public class A_Core_Audio_clips : MonoBehaviour
{
	[Header("SET Up")]
	public bool READY;
	public bool PAUSED;
	public bool DISABLE_this_Random_Change;
	public AudioClip[] CLIP;
	public AudioSource AS;

	bool TicTac;
	public float WaitFrom = 60;
	public float WaitTo = 120;
	float startTime;
	float waitTime;

	void Start()
	{
		AS = gameObject.GetComponent<AudioSource>();
		// An empty list leaves READY false, so Update never calls GetClip with nothing to index.
		if(CLIP.Length > 0)
		{
			READY = true;
		}
	}

	void Update()
	{
		if(DISABLE_this_Random_Change)
		{
			return;
		}

		if(!READY)
		{
			return;
		}

		if(PAUSED)
		{
			// Pausing keeps the running wait, so a wait already over plays a clip on the first
			// unpaused frame.
			if(AS.isPlaying)
			{
				AS.Stop();
			}
			return;
		}

		if(!AS.isPlaying)
		{
			if(!TicTac)
			{
				TicTac = true;
				startTime = Time.realtimeSinceStartup;
				waitTime = Random.Range(WaitFrom,WaitTo);
			}
			else
			{
				if(Time.realtimeSinceStartup > (startTime + waitTime))
				{
					PlayThis(GetClip(CLIP));
				}
			}
		}
	}

	//PLAY NEXT
	public void PlayThis(AudioClip CLIP)
	{
		// Reset even for a null clip, so the next silent frame starts a new wait.
		TicTac = false;

		if(CLIP == null)
		{
			return;
		}
		if(AS.clip != CLIP)
		{
			AS.clip = CLIP;
			AS.Play();
		}
		else
		{
			if(!AS.isPlaying)
			{
				AS.Play();
			}
		}
	}

	public AudioClip GetClip(AudioClip[] CLIPS)
	{
		// The int overload of Random.Range excludes the maximum, keeping the index below Length.
		return CLIPS[Random.Range(0,CLIPS.Length)];
	}
}
