/*
 * Runs a free-reward panel with a countdown timer that persists between launches through
 * PlayerPrefs. Start rebuilds the remaining time from the stored interval ("RewardTimer") minus
 * the seconds since the stored timestamp ("LastGameTime"). Update counts it down and shows it in
 * FreeCashTimeTxt. CollectTimerReward pays out once the countdown reaches zero and restarts it.
 * OpenPanel and ClosePanel switch serialized sub-panels by GameObject name, and the opened panel's
 * title is typed out one character at a time. Closing MainPanel saves any running timer and
 * destroys the panel object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

	public class FreeCashPanel : MonoBehaviour
	{
	  private Animator anim;
		public rewards RewardType;
		public int TimerReward = 100;
		public int videoReward = 100;
		public Text FreeCashTimeTxt;
		public tapjoycontents tapjoytype;
			public GameObject TapJoyPanel;
		/// <summary>
		/// Seconds between rewards; 1800 is 30 minutes. It is written into "RewardTimer" when the
		/// timer is first created and after each collection.
		/// </summary>
		public float TimeInSecondsToRewardAfter = 1800; //when a user will get the reward

		public videos VideoType;

		/// <summary>
		/// Seconds left before the reward can be collected. It is held at 0 while canCollectReward
		/// is true.
		/// </summary>
		float rewardTime; //total reward time

		public DateTime CurrentTime;

		public DateTime PreviousTime;
		DateTime OldDate;

		DateTime currentDate;
		TimeSpan Difference;
		bool canCollectReward = false;

		/// <summary>
		/// Looked up by the panel GameObject's name, so each name passed to OpenPanel or ClosePanel
		/// must match a panel's name exactly.
		/// </summary>
		public PanelSystem[] Panels;

		public void TapJoyRewards()
		{
			
		}

		public void TJPanel(bool enable)
		{
			if (TapJoyPanel != null)
			{
				TapJoyPanel.SetActive(enable);
			}
		}


		/// <summary>
		/// With UnityRewardVideo selected, this asks IntegrationManager to show a Unity Ads
		/// rewarded video.
		/// </summary>
		public void VideoRewards()
		{
			if (VideoType == videos.HeyzappRewardVideo)
			{
			}
			else if (VideoType == videos.UnityRewardVideo)
			{
					IntegrationManager.Instance.ShowUnityAds_RewardedVideo();
				
			}

		}

		/// <summary>
		/// Pays TimerReward through Constants.SetTotalCash, refreshes the cash display if a
		/// UIController exists, then restarts the countdown at the full interval from the current
		/// moment. If the reward is not ready yet, it shows the timer-running panel instead.
		/// </summary>
		public void CollectTimerReward()
		{
			if (canCollectReward)
			{
				//update the player  stats
				if (RewardType == rewards.Cash)
				{
					Constants.SetTotalCash(TimerReward);

				if (FindObjectOfType<UIController>() != null)
				{
					FindObjectOfType<UIController>().UpdateTotalCashUI();
				}
			}else if (RewardType == rewards.Gold)
			{
				Constants.SetTotalCash(TimerReward);

				if (FindObjectOfType<UIController>() != null)
				{
					FindObjectOfType<UIController>().UpdateTotalCashUI();
				}
			}
				canCollectReward = false;

			//reset timer
			PlayerPrefs.SetFloat("RewardTimer", TimeInSecondsToRewardAfter);
				// The timestamp is stored as a decimal string of DateTime.ToBinary, which Start
				// parses back to measure the time away.
				PlayerPrefs.SetString("LastGameTime", System.DateTime.Now.ToBinary().ToString());
				rewardTime = PlayerPrefs.GetFloat("RewardTimer");

			OpenPanel("TimerRewardPanel_No_Timer");
			}
			else
			{
				OpenPanel("TimerRewardPanel_timer_running");
			}
		}

		// Use this for initialization
		void Start()
		{

			if (GetComponentInChildren<Animator>())
			{
				anim = GetComponentInChildren<Animator>();
			}

			// On first launch there is no stored interval, so the reward can be collected at once.
			if (!PlayerPrefs.HasKey("RewardTimer"))
			{
				//create the new timer
				PlayerPrefs.SetFloat("RewardTimer", TimeInSecondsToRewardAfter);

				canCollectReward = true;
				rewardTime = 0;
				FreeCashTimeTxt.text = "Collect!\n" + TimerReward.ToString() + " " + RewardType.ToString();
			}
			else
			{
				currentDate = System.DateTime.Now;
				// LastGameTime holds DateTime.ToBinary() as a decimal string. It is written below
				// on first launch, on collecting and in ClosePanel while the timer runs.
				DateTime oldDate = DateTime.FromBinary(System.Convert.ToInt64(PlayerPrefs.GetString("LastGameTime")));


				Difference = currentDate.Subtract(oldDate);


				// Example: with a stored 1800 and 600 s since the timestamp, 1200 s remain. With
				// 2000 s elapsed the result is -200, which the else branch clamps to 0 and marks
				// collectible.
				rewardTime = PlayerPrefs.GetFloat("RewardTimer") - System.Convert.ToSingle(Difference.TotalSeconds);

				if (rewardTime > 0)
				{
					canCollectReward = false;
				}
				else
				{
					canCollectReward = true;
					rewardTime = 0;
					FreeCashTimeTxt.text = "Collect!\n" + TimerReward.ToString() + " " + RewardType.ToString();
				}
			}

			// This runs after the read above, so it only seeds a first timestamp. It never
			// overwrites an existing one.
			if (!PlayerPrefs.HasKey("LastGameTime"))
			{

				PlayerPrefs.SetString("LastGameTime", System.DateTime.Now.ToBinary().ToString());

			}

			Debug.Log("================================================================");
			Debug.Log("reward time : " + rewardTime.ToString());
			Debug.Log("Last game time : " + PlayerPrefs.GetString("LastGameTime"));
			Debug.Log("Difference : " + System.Convert.ToSingle(Difference.TotalSeconds));
			Debug.Log("Reward Time Pref : " + PlayerPrefs.GetFloat("RewardTimer"));
			Debug.Log("================================================================");

			OpenPanel("MainPanel");

		}

		// Update is called once per frame
		void Update()
		{
			if (!canCollectReward)
			{
				if (rewardTime > 0)
				{
					// A remaining 1200 s is shown as "00h 20m 00s".
					rewardTime -= Time.deltaTime;
					TimeSpan t = TimeSpan.FromSeconds(rewardTime);


					FreeCashTimeTxt.text = "Collect In:\n" + string.Format("{0:D2}h {1:D2}m {2:D2}s",
					 t.Hours,
					 t.Minutes,
					 t.Seconds);

				}
				else
				{
					rewardTime = 0;
					FreeCashTimeTxt.text = "Collect!\n" + TimerReward.ToString() + " " + RewardType.ToString();
					canCollectReward = true;
				}
			}
		}

		string tempMsg = string.Empty;

		public void OpenPanel(string name)
		{
			// Cleared first, so a panel whose name has no message below gets an empty title.
			tempMsg = string.Empty;
			foreach (PanelSystem p in Panels)
			{
				if (p.panel.name.Equals(name))
				{
					p.Enable();
					if (name.Equals("TapjoyPanel"))
					{
						tempMsg = "Complete offers to earn \n Free Gold";

					} else if (name.Equals("VideoCashPanel"))
					{
						tempMsg = "Watch video to earn \n" + videoReward.ToString() + " " + RewardType.ToString();
					} else if (name.Equals("TimerRewardPanel_timer_running"))
					{
						// Copies the countdown text as it reads at this moment. The title does not
						// tick afterwards.
						tempMsg = "Earn " + TimerReward.ToString() + " " + RewardType.ToString() + " FREE! \n" + FreeCashTimeTxt.text + "\n \n Watch Video or Complete offer to earn more Gold";
					}else if(name.Equals("TimerRewardPanel_No_Timer"))
					{
						tempMsg = "Congratulations!\n You have earned " + TimerReward.ToString() + " " + RewardType.ToString() + "\nCome back in: \n 30m 00s";
					} else if (name.Equals("MainPanel"))
					{
						tempMsg = "Free Cash";
					}
					setTitleMessage(p, tempMsg);
				}
				else
				{
					// Every unmatched panel except MainPanel is hidden, so MainPanel stays active
					// under whichever sub-panel is open.
					if (p.panel.name != "MainPanel")
					{
						p.Disable();
					}
				}
			}
		}


		/// <summary>
		/// StopAllCoroutines also cuts off any title still being typed. Closing MainPanel while the
		/// timer runs stores the remaining seconds and the current time, so the next Start
		/// subtracts only the time since closing.
		/// </summary>
		public void ClosePanel(string name)
		{

			foreach (PanelSystem p in Panels)
			{
				if (p.panel.name.Equals(name))
				{
					p.Disable();
					StopAllCoroutines();
					if (name.Equals("MainPanel"))
					{
						if (anim != null)
						{
							anim.SetTrigger("In");
						}
						//if timer still running, save timer again
						if (!canCollectReward)
						{
							PlayerPrefs.SetString("LastGameTime", System.DateTime.Now.ToBinary().ToString());
							PlayerPrefs.SetFloat("RewardTimer", rewardTime);
						}

						Destroy(this.gameObject);
					}
				}
			}
		}

		void setTitleMessage(PanelSystem CurrentPanel, string TitleMessage)
		{


			// PanelSystem is a plain serializable class, so its coroutine has to be started on
			// this MonoBehaviour.
			StartCoroutine(CurrentPanel.typeMessage(TitleMessage));


		}



		[System.Serializable]
		public class PanelSystem
		{
			public GameObject panel;
			public Text TitleMsg;
			public float msgSpeed = 0.2f;

			public void Enable()
			{
				panel.SetActive(true);
			}

			public void Disable()
			{
				panel.SetActive(false);
			}

			/// <summary>
			/// Clears the title and appends one character every msgSpeed seconds. At the default
			/// 0.2 s, a 20-character message takes 4 s.
			/// </summary>
			public IEnumerator typeMessage(string message)
			{
				TitleMsg.text = string.Empty;
				foreach (char c in message)
				{
					yield return new WaitForSeconds(msgSpeed);
					TitleMsg.text += c;
				}
			}
		}

		public enum rewards
		{
			Cash,Gold
		}

		public enum tapjoycontents
		{
			Offerwall, Video, Interstitial
		}

		public enum videos
		{
			UnityRewardVideo, HeyzappRewardVideo
		}
	}
