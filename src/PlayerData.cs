/*
 * The record that GameVar.Save serializes and GameVar.Awake reads back. The achievements array has
 * 9 slots in GameVar's order. GameVar's binder admits only PlayerData and bool[] by name, so a
 * field of another class or array type would make loading throw.
 */
using UnityEngine;
using System;

[Serializable]
class PlayerData {

	public bool[] achievements = new bool[9];
	public bool ac_testdrive;
	public bool ac_15s;
	public bool ac_30s;
	public bool ac_60s;
	public bool ac_unstoppable;
	public bool ac_onfire;
	public bool ac_flymode;
	public bool ac_fearless;
	public bool ac_addicted;

	public bool SndActive = true;
	public bool MusicActive = true;
	public bool firstTimeCleanExec;
	public bool NO_ADS = false;

	public float r_min = 0f;
	public float r_secs = 0f;
	public float r_mili = 0f;
	public bool recordingEnabled = false;

	public int r_min_int = 0;
	public int r_secs_int = 0;
	public int r_mili_int = 0;
	public int replayCont = 0;

}
