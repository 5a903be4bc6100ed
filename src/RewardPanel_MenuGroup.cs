/*
 * Holds the reward panel's menu button labels as inspector references; it assigns no text itself.
 */
using UnityEngine;

public class RewardPanel_MenuGroup : MonoBehaviour 
{
	public UILabel AnnouncementButLb;
	public UILabel CodeRewardButLb;
	public UILabel ContinuesLoginButLb;
	public UILabel OffLineButLb;
	public UILabel OnLineTimeButLb;
	public UILabel UpdateReadmeButLb;
	public UILabel WhateverButLb;

	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
}
