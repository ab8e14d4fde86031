/*
 * Shows the task screen: a tabbed list of daily or growth tasks, and a liveness bar with reward
 * boxes. Awake requests both task lists and wires the tab toggles. Each accepted tab change calls
 * UpdateTask, which loads the row prefab, runs CreateItems to fill a pool of TaskItem rows, and
 * then redraws the liveness boxes and progress bar. A press on a box goes through
 * LongThouchDelegete into ShowBoxTip and OnShowTips, which load the reward prefab and fill the
 * normal and VIP reward grids.
 */
using System.Collections;
using System.Collections.Generic;
using OBRANOR.Config;
using R2;
using UnityEngine;
using Assets.Scripts.R2Core;
using LanveTo;
using System;
using System.Linq;

	public class TaskWindow : WindowBase
	{
		//--------------------------------------------------------------
		// Fields
		//--------------------------------------------------------------
		private Transform _Root;
		private GameObject _GridObj;
		private UIGrid _Grid;
		private UIGrid _RewardGrid;
		private UIGrid _VipGrid;
		
		private UIToggle[]	 _toggles = new UIToggle[2];
		private string _TaskItemPath = "Prefabs/Task/TaskItem.prefab";
		private string _RewardItemPath = "Prefabs/Task/RewardItem.prefab";
		/// <summary>
		/// Pool of row objects, grown on demand and never destroyed. Rows beyond the current count
		/// are only hidden.
		/// </summary>
		private List<GameObject> _itemObjs = new List<GameObject>();
		private TaskType _curType;
		/// <summary>
		/// Counts toggle change notifications and gates OnChangeToggle. It is shadowed by locals
		/// named num in several methods.
		/// </summary>
		private int num;
		
		private UISlider activeProgress;

		private List<string> rewardList = new List<string>();
		private List<string> vipList = new List<string>();
		private int curBoxIndex;
		/// <summary>
		/// True while a box tip is open. LongThouchDelegete reads it through IsShowBox.
		/// </summary>
		private bool bShowTips = false;
		private UIScrollView listScrollView;
		
		public TaskWindow()
		{
		}

		//--------------------------------------------------------------
		// Methods
		//--------------------------------------------------------------
		void Awake()
		{
			// send task info
			Singleton<TaskLogic>.Instance.SendDailyTaskInfo();
			// Both task lists are requested before the UI is located. The list is drawn later,
			// when a tab change reaches UpdateTask.
			Singleton<TaskLogic>.Instance.SendGrowthTaskInfo();

			_Root = transform;
			Transform TabWidget = _Root.Find("TabWidget");
			_GridObj = _Root.Find("ScrollView/Grid").gameObject;
			_Grid = _GridObj.GetComponent<UIGrid>();
							
			listScrollView = _Root.Find("ScrollView").GetComponent<UIScrollView>();

			GameObject activeProgressObj = _Root.Find("ActiveProgress").gameObject;
			if(activeProgressObj != null)
			{
				activeProgress = activeProgressObj.GetComponent<UISlider>();
			}

			_toggles = TabWidget.GetComponentsInChildren<UIToggle>();
			for(int i = 0; i < _toggles.Count (); ++i)
			{
				UIToggle toggle = _toggles[i];
				// The counter is raised after OnChangeToggle runs, so the handler sees the count
				// from before this notification.
				EventDelegate.Add(toggle.onChange, ()=> {
					OnChangeToggle();
					num++;
				});
			}

			// Daily tasks are the default, for the case where no tab change has been accepted yet.
			_curType = TaskType.DailyTask;

		}

		void OnEnable()
		{

		}
		
		void OnDisable()
		{

		}
		
		public override void doDestroy()
		{
			base.doDestroy();
		}
		
		// button event
		public override void buttonEventBase(GameObject go)
		{
			base.buttonEventBase (go);
			switch(go.name)
			{
			case "GetRewardBtn":
				{
					List<INFO_LIVENESS_TASK> tasklist = Singleton<GameData>.Instance.taskData.livenessTask;
					// A local count of claim requests sent, separate from the toggle counter
					// field.
					int num = 0;
					for(int i = 0; i < tasklist.Count; i++)
					{
						short taskId = tasklist[i].taskId;
						// One request is sent for each liveness task that is done and not yet
						// rewarded. If none qualify, the error tip is shown.
						if(tasklist[i].done == 1 && tasklist[i].reward != 1)
						{
							num++;
							Singleton<TaskLogic>.Instance.SendGetLivenessTaskReward(taskId);
						}
					}
					
					if(num == 0)
					{
						TipsManager.Instance.ShowTips(LanguageRead.TextById("error1004"), R2Color.RED);
					}
				}

				break;
			}
		}


		/// <summary>
		/// Turns the first tab on and every other tab off.
		/// </summary>
		public void ResetToggle()
		{
			for(int i = 0; i < _toggles.Count(); ++i)
			{
				UIToggle toggle = _toggles[i];
				if(i == 0)
				{
					toggle.value = true;
				}else{
					toggle.value = false;
				}
				
			}
		}

		private void OnChangeToggle()
		{
			string name = string.Empty;
			// The name taken is the toggle that raised the event, provided at least one toggle is
			// on. If every toggle is off, the name stays empty and no tab matches.
			for(int i = 0; i < _toggles.Count(); ++i)
			{
				UIToggle toggle = _toggles[i];
				if(toggle.value == true)
				{
					name = UIToggle.current.gameObject.name;
					break;
				}
			}

			// Because num is raised after each call, the first three notifications (num 0, 1 and
			// 2) return here without updating.
			if(num <= 2)		// wait Awake() 
			{
				return;	
			}

			switch(name)
			{
				case "dailyTab":
					_curType = TaskType.DailyTask;
					Debug.Log("################################ dailyTab  ################");
					break;
				case "GrowTab":
					_curType = TaskType.GrowTask;
					Debug.Log("################################ GrowTab  ################");
					break;
			}

			UpdateTask();
		}

		/// <summary>
		/// Callback for the loaded row prefab. It matches the pool to the task count for the
		/// current tab, then fills the visible rows.
		/// </summary>
		private void CreateItems(GameObject obj)
		{
		
			int num = Singleton<GameData>.Instance.taskData.GetNumByType(_curType);

			int count = _itemObjs.Count;

			// With no tasks, every pooled row is hidden and the list is left without
			// repositioning.
			if(num == 0)
			{
				for(int i = 0; i < count; ++i)
				{
					_itemObjs[i].SetActive(false);
				}
				return;
			}

			// recycling
			if(_itemObjs.Count > num)
			{
				for(int i = num; i < count; ++i)
				{
					GameObject itemObj = _itemObjs[i];
					itemObj.SetActive(false);
				}
			}else if(_itemObjs.Count < num){
				for(int j = 0; j < (num-count); j++)
				{
					GameObject itemObj = Instantiate(obj) as GameObject;
					itemObj.transform.parent = _Grid.transform;
					itemObj.transform.localScale = Vector3.one;
					itemObj.name = j.ToString();
					itemObj.AddComponent<TaskItem>();
					
					_itemObjs.Add(itemObj);
				}
			}

			List<INFO_DAILY_TASK> dailyTask = Singleton<GameData>.Instance.taskData.dailyTaskInfo;
			List<INFO_GROWTH_TASK> growTask = Singleton<GameData>.Instance.taskData.growthTaskInfo;
			// Row k always shows task k from the list for the current tab, so the task lists must
			// hold at least num entries.
			for(int k = 0; k < num; ++k)
			{
				GameObject itemObj = _itemObjs[k];
				itemObj.SetActive(true);
				TaskItem taskItem = itemObj.GetComponent<TaskItem>();
				if(_curType == TaskType.DailyTask)
				{
					INFO_DAILY_TASK info = dailyTask[k];
					taskItem.UpdateDailyInfo(info);
				}else{
					INFO_GROWTH_TASK info = growTask[k];
					taskItem.UpdateGrowthInfo(info);
				}
			}

			// Reposition runs after the rows are filled, and the scroll view is reset to the top.
			_Grid.Reposition();
		
			if(listScrollView != null)
			{
				listScrollView.ResetPosition();
			}

		}

		/// <summary>
		/// The row prefab is loaded through AssetCacheMgr with CreateItems as the callback. The
		/// liveness redraw does not wait for that callback.
		/// </summary>
		public void UpdateTask()
		{
			Singleton<AssetCacheMgr>.Instance.LoadResource<GameObject>(_TaskItemPath, CreateItems);

			UpdateLivenessTask();
		}
		
		/// <summary>
		/// Draws each liveness box from its task: the threshold label, the claimed mark, a click
		/// handler on boxes that are done but unclaimed, and a grey icon on boxes not yet done. It
		/// then sets the progress bar.
		/// </summary>
		public void UpdateLivenessTask()
		{
			List<INFO_LIVENESS_TASK> task = Singleton<GameData>.Instance.taskData.livenessTask;
			int num = 0;
			short curLiveness = Singleton<GameData>.Instance.taskData.curLiveness;
			for(int i = 0; i < task.Count; ++i)
			{
				INFO_LIVENESS_TASK info = task[i];
				R2CfgTaskLiveness conifg = R2ConfigBase<int, R2CfgTaskLiveness>.dataMap.Get(info.taskId);
				// Box widgets are found by position, for example ActiveValue/ActiveValue2 and
				// Boxs/BoxBtn2 for task 2, so the scene needs one set of widgets per task.
				string valuePath = "ActiveValue/ActiveValue" + i;
				U3DUtils.ChangeLabelTex(_Root, valuePath, conifg.taskVal.ToString());
				string boxBtnPath = "Boxs/BoxBtn" + i;
				string iconPath = "Boxs/BoxBtn" + i + "/Icon" ;
				string rewardPath = "Boxs/BoxBtn" + i + "/Rewared";
				U3DUtils.SetActive(_Root, rewardPath, false);
				
				GameObject boxObj = _Root.Find(boxBtnPath).gameObject;
				
				// done
				if(info.done == 1)
				{	
					// reward
					if(info.reward == 1)
					{
						U3DUtils.SetActive(_Root, rewardPath, true);
					}else{
						U3DUtils.SetActive(_Root, rewardPath, false);
						
						GameObject boxBtnObj = _Root.Find(boxBtnPath).gameObject;
						// Only done but unclaimed boxes get a click handler. Claimed and
						// unfinished boxes keep whatever handler they already had.
						UIEventListener.Get(boxObj).onClick = this.OnBoxClick;
					}
					num++;
				}else{
					U3DUtils.ChangeTextureGray(_Root, iconPath, true);
				}
			}

			U3DUtils.ChangeLabelTex(_Root, "CurValue", curLiveness.ToString());

			// Each box owns an equal share of the bar, 1/max, where max is the number of liveness
			// config rows. Progress past the last finished threshold fills part of the next share.
			int max = R2ConfigBase<int, R2CfgTaskLiveness>.dataMap.Count;
			float partialProgress = 0f;
			float avg = 1f / max;
			float currVal = 0;
			
			if(num + 1 <= max)
			{
				// Rows are looked up by position: row num is the last threshold reached and row
				// num+1 is the next one. Without a row keyed num, currVal stays 0.
				if(R2ConfigBase<int, R2CfgTaskLiveness>.dataMap.ContainsKey(num))
				{
					R2CfgTaskLiveness curConfig = R2ConfigBase<int, R2CfgTaskLiveness>.dataMap.Get(num);
					currVal = curConfig.taskVal;
				}
					
				R2CfgTaskLiveness nextConfig = R2ConfigBase<int, R2CfgTaskLiveness>.dataMap.Get(num+1);

				if(curLiveness > currVal)
				{
					// For example, with max 4, 1 done, thresholds 20 and 50, and liveness 35: avg
					// is 0.25, the partial share is (15/30)*0.25 = 0.125, and the bar reads 0.375.
					partialProgress = ((curLiveness - currVal) / (nextConfig.taskVal - currVal)) * avg;
				}
			}

			float value = (avg * num) + partialProgress;

			if(activeProgress != null)
				activeProgress.value = value;	
		}



		/// <summary>
		/// Maps a box's object name back to its liveness task and sends the claim request for it.
		/// </summary>
		public virtual void OnBoxClick(GameObject obj)
		{
			// Splitting "BoxBtn3" on 'n' gives "BoxBt" and "3", so 3 is parsed as the index into
			// livenessTask. A non-numeric suffix is logged and nothing is sent.
			string[] names = obj.name.Split('n');
			if(names.Length > 1 && !string.IsNullOrEmpty(names[1]))
			{
				string mapId = names[1];
				int posID = 0;
				try
				{
					posID = Int32.Parse(mapId);

					List<INFO_LIVENESS_TASK> task = Singleton<GameData>.Instance.taskData.livenessTask;
					INFO_LIVENESS_TASK info = task[posID];
					Singleton<TaskLogic>.Instance.SendGetLivenessTaskReward(info.taskId);

				}catch(FormatException fe)
				{
					Debug.Log(fe.ToString());
				}
			}
		}

		/// <summary>
		/// Callback for the loaded reward prefab. It creates one RewardItem per normal reward
		/// string and per VIP reward string.
		/// </summary>
		private void CreateRewardItems(GameObject obj)
		{
			if(_RewardGrid != null)
			{
				for(int i = 0; i < rewardList.Count; ++i)
				{
					GameObject itemObj = Instantiate(obj) as GameObject;
					itemObj.transform.parent = _RewardGrid.transform;
					itemObj.transform.localScale = Vector3.one;
					itemObj.name = i.ToString();
					
					RewardItem rewardItem = itemObj.GetComponent<RewardItem>();
					string item = rewardList[i];
					// Each reward string is parsed as comma-separated integers. The first value is
					// passed as the item ID and the second as the count.
					ArrayList list = Utils.GetIntListKeys(item, ',');
					if(list.Count > 0)
					{
						rewardItem.UpdateInfo((int)list[0], (int)list[1]);
					}
				}
				
				_RewardGrid.Reposition();
			}

			if(_RewardGrid != null)
			{
				// The VIP grid is filled only when the player's VIP level picked a non-empty list
				// in OnShowTips.
				if(vipList != null && vipList.Count > 0)
				{

					for(int i = 0; i < vipList.Count; ++i)
					{
						GameObject itemObj = Instantiate(obj) as GameObject;
						itemObj.transform.parent = _VipGrid.transform;
						itemObj.transform.localScale = Vector3.one;
						itemObj.name = i.ToString();
						
						string item = vipList[i];
						ArrayList list = Utils.GetIntListKeys(item, ',');
						
						RewardItem rewardItem = itemObj.GetComponent<RewardItem>();
						if(list.Count > 0)
						{
							rewardItem.UpdateInfo((int)list[0], (int)list[1]);
						}
					}
					
					_VipGrid.Reposition();
				}

			}
		}


		/// <summary>
		/// Records which box is shown and toggles the reward background. Hiding does not clear the
		/// grids.
		/// </summary>
		public void ShowBoxTip(int index, bool bShow)
		{
			curBoxIndex = index;
			bShowTips = bShow;
			U3DUtils.SetActive(_Root, "RewardBg", bShow);

			if(bShow)
			{
				OnShowTips(curBoxIndex);
			}
		}

		public bool IsShowBox()
		{
			return bShowTips;
		}

		/// <summary>
		/// The grids are looked up once and cached. Each call then rebuilds the reward lists for
		/// the box at this index.
		/// </summary>
		public void OnShowTips(int index)
		{
			if(_RewardGrid == null)
			{
				GameObject rewardGrid = _Root.Find("RewardBg/RewardGrid").gameObject;
				_RewardGrid = rewardGrid.GetComponent<UIGrid>();
				rewardGrid.SetActive(true);

			}

			if(_VipGrid == null)
			{
				GameObject vipGrid = _Root.Find("RewardBg/VipGrid").gameObject;
				_VipGrid = vipGrid.GetComponent<UIGrid>();
				vipGrid.SetActive(true);
			}
			
			curBoxIndex = index;
			List<INFO_LIVENESS_TASK> task = Singleton<GameData>.Instance.taskData.livenessTask;
			INFO_LIVENESS_TASK info = task[curBoxIndex];
			R2CfgTaskLiveness conifg = R2ConfigBase<int, R2CfgTaskLiveness>.dataMap.Get(info.taskId);
			rewardList = conifg.reward;
			// VipList is cleared first, so VIP levels outside 1 to 10 leave it null and no VIP
			// rewards are drawn.
			vipList = null;

			int vipLv = Singleton<GameData>.Instance.playerData.iVipLv;
			
			U3DUtils.SetActive(_Root, "VipRewardTitle", false);
			switch (vipLv) 
			{
			case 1:
				vipList = conifg.vip1;
				break;
			case 2:
				vipList = conifg.vip2;
				break;
			case 3:
				vipList = conifg.vip3;
				break;
			case 4:
				vipList = conifg.vip4;
				break;
			case 5:
				vipList = conifg.vip5;
				break;
			case 6:
				vipList = conifg.vip6;
				break;					
			case 7:
				vipList = conifg.vip7;
				break;
			case 8:
				vipList = conifg.vip8;
				break;
			case 9:
				vipList = conifg.vip9;
				break;					
			case 10:
				vipList = conifg.vip10;
				break;
			default:
				U3DUtils.SetActive(_Root, "VipRewardTitle", false);
				break;
			}

			VipLV vip = _Root.Find("RewardBg/VipRewardTitle/VipLvItem").gameObject.GetComponent<VipLV>();
			if(vip != null)
			{
				vip.UpdateLv();
			}
			
			// The VIP title is shown for any VIP level above 0.
			if(vipLv > 0)
			{
				U3DUtils.SetActive(_Root, "RewardBg/VipRewardTitle", true);
			}else{
				U3DUtils.SetActive(_Root, "RewardBg/VipRewardTitle", false);
			}

			
			// Old reward cells are removed before the prefab load, so the callback starts from
			// empty grids.
			U3DUtils.RemoveAllChild(_Root, "RewardBg/RewardGrid");
			U3DUtils.RemoveAllChild(_Root, "RewardBg/VipGrid");
			Singleton<AssetCacheMgr>.Instance.LoadResource<GameObject>(_RewardItemPath, CreateRewardItems);
		}
	}
