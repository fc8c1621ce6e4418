/*
 * Plays ambient clips from child AudioSources on repeating schedules. Start looks up each child by
 * name and starts the optional hall clip if that child exists. Update then counts frames and plays
 * each source whenever Time.frameCount modulo its period hits a set remainder. It also replays the
 * hall clip on a wall-clock interval.
 */
using UnityEngine;

public class CRAudioManager : MonoBehaviour {
	
	private AudioSource laoshu1;
	private AudioSource laoshu2;
	private AudioSource feng;
	private AudioSource tushuguan;
	private AudioSource yushi;
	private AudioSource zoulang1;
	private AudioSource zoulang2;
	private AudioSource migong;
	private AudioSource hallChristmas;
	private float m_LastHallTime;
	
	void Start()
	{
		laoshu1 = transform.Find("laoshu1").GetComponent<AudioSource>();
		laoshu2 = transform.Find("laoshu2").GetComponent<AudioSource>();
		feng = transform.Find("feng").GetComponent<AudioSource>();
		tushuguan = transform.Find("tushuguan").GetComponent<AudioSource>();
		yushi = transform.Find("yushi").GetComponent<AudioSource>();
		zoulang1 = transform.Find("zoulang1").GetComponent<AudioSource>();
		zoulang2 = transform.Find("zoulang2").GetComponent<AudioSource>();
		migong = transform.Find("migong").GetComponent<AudioSource>();
		
		if(transform.Find("HallChritsmas") != null)
		{
			hallChristmas = transform.Find("HallChritsmas").GetComponent<AudioSource>();
			m_LastHallTime = Time.time;
			hallChristmas.Play();
		}
	}
	
	void Update()
	{
		// Fires on frames 1200, 2700, 4200 and so on, and both sources play together in that slot.
		if(Time.frameCount % 1500 == 1200)
		{			
			laoshu1.Play();
			laoshu2.Play();			
		}
		
		if(Time.frameCount % 450 == 449)
		{			
			feng.Play();
		}
		
		if(Time.frameCount % 900 == 800)
		{	
			tushuguan.Play();
		}
		
		if(Time.frameCount % 150 == 149)
		{
			yushi.Play();
		}
		
		if(Time.frameCount % 750 == 720)
		{
			zoulang1.Play();
			zoulang2.Play();		
		}
		
		// Same period and remainder as feng, so migong and feng always play on the same frames.
		if(Time.frameCount % 450 == 449)
		{
			migong.Play();
		}
		
		// This check uses elapsed seconds, not frames, so the 26-second gap holds at any frame
		// rate. The timer resets even when no hall source was found.
		if(Time.time - m_LastHallTime > 26.0f)
		{
			if(hallChristmas != null)
			{
				hallChristmas.Play();	
			}
			m_LastHallTime = Time.time;
		}
	}
}
