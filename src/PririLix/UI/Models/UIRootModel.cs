/*
 * Model for the UI root object: after base initialization it adds a DontDestroy component only
 * when none is present, and logs the start and finish.
 */
using PririLix.Core.Common;
using PririLix.Core.Modules;

namespace PririLix.UI.Models
{
	public class UIRootModel : Model<UIRootModel>
	{
		protected override void Initialize()
		{
			LogModule.LogMessage("Старт инициализации МОДЕЛИ КОРНЕВОГО УЗЛА UI.");

			base.Initialize();

			if (gameObject.GetComponent<DontDestroy>() == null)
			{
				gameObject.AddComponent<DontDestroy>();
			}

			LogModule.LogMessage("МОДЕЛЬ КОРНЕВОГО УЗЛА UI успешно инициализирована.");
		}
	}
}
