/*
 * Main-menu button bound to one robot row. Postinitialize stores the robot, shows its name and
 * marks the button initialized, so Refresh does nothing on buttons that never got a robot. Refresh
 * tints the name with ActiveColor for the active robot. It hides the lock icon behind the
 * transparent sprite when the robot is unlocked or being purchased.
 */
using PririLix.BaseClasses;
using PririLix.Data;

using UnityEngine;
using UnityEngine.UI;

namespace PririLix.UI.Panels.HangarMainMenu
{
	public class ButtonSelectRobot : BaseObjectButton<PanelHangarMainMenu, RobotRow>
	{
		public Text RobotName;
		public Image LockIcon;
		public Sprite LockSprite;
		public Sprite TransparentSprite;
		public Color NormalColor;
		public Color ActiveColor;

		public RobotRow Robot
		{
			get { return ButtonObject; }
			set { ButtonObject = value; }
		}

		public override void Postinitialize(RobotRow robot)
		{
			base.Postinitialize(robot);
			RobotName.text = Robot.Name;

			isInitialized = true;
		}

		public override void Refresh()
		{
			base.Refresh();
			if (!isInitialized) { return; }

			RobotName.color = Robot.IsActive ? ActiveColor : NormalColor;

			if(Robot.IsUnlock || Robot.IsPurchasing)
			{
				LockIcon.sprite = TransparentSprite;
			}
			else
			{
				LockIcon.sprite = LockSprite;
			}
		}
	}
}
