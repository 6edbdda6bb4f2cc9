/*
 * The loader panel, which relies wholly on BasePanel's behavior.
 */
using PririLix.BaseClasses;
using PririLix.Core.Common;
using PririLix.Core.Modules;
using UnityEngine;

namespace PririLix.UI.Panels.Loader
{
	public class PanelLoader : BasePanel
	{
		public PanelLoader ()
		{
		}
	}
}
