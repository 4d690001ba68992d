using UnityEngine;

public class Timer {
	/// <summary>
	/// Holds the start time, not the elapsed time, in Time.time seconds.
	/// </summary>
	public float T;

	public Timer ()
	{
		// Inizializza il Timer
		Reset();
	}
	
	public void Reset() {
		T = Time.time;
	}

	public float HowTime () {
		// Torna il tempo passato dall'inizializzazione o dall'ultimo reset
		return Time.time-T;
	}

	public void SetTime(float tValue) {
		// Imposta un determinato valore per il timer
		T = Time.time - tValue;
	}
}
