using System;
using System.Windows.Forms;
using Bradanor.SA.Core;
using Bradanor.SA.Gui;
using Bradanor.SA.IO;
using Bradanor.SA.MarshalDialogs;

namespace Bradanor.SA.Tools
{
	/// <summary>
	/// Инструмент обработки изображения
	/// </summary>
	public interface IToolApplicator : IDisposable
	{
		// инструмент применяет эффекты к изображению и обновляет переданный ему объект
		// для отображения изменений
		void Update();
	}
}
