using System;
using System.Collections;
using Bradanor.SA.IO;

namespace Bradanor.SA.Core
{
	/// <summary>
	/// A saved state of one layer: a copy of its LayerInfo (images, colour options, rectangle in
	/// layer coordinates) and its part info.
	/// </summary>
	public class UndoRedoCommand : IDisposable
	{
		private Layer m_layer;
		private LayerInfo m_info;
		private SPartInfo m_partInfo;

		public UndoRedoCommand(Layer layer)
		{
			m_layer = layer;
			m_info = (LayerInfo)layer.LayerInfo.Clone();
			m_partInfo = layer.PartInfo;
		}

		/// <summary>
		/// Restores the saved state and returns the state the layer had before, for the opposite
		/// list.
		/// </summary>
		public UndoRedoCommand Execute()
		{
			UndoRedoCommand current = new UndoRedoCommand(m_layer);
			m_layer.LayerInfo = (LayerInfo)m_info.Clone();
			m_layer.PartInfo = m_partInfo;
			return current;
		}

		public void Dispose()
		{
			if(m_info != null)
			{
				m_info.Dispose();
				m_info = null;
			}
		}
	}

	/// <summary>
	/// Undo and redo lists of one layer.
	/// </summary>
	public class UndoRedoManager : IDisposable
	{
		private Stack m_undo = new Stack();
		private Stack m_redo = new Stack();

		public bool CanUndo
		{
			get
			{
				return m_undo.Count > 0;
			}
		}

		public bool CanRedo
		{
			get
			{
				return m_redo.Count > 0;
			}
		}

		public void AddUndo(UndoRedoCommand command)
		{
			m_undo.Push(command);
		}

		public void ClearRedoList()
		{
			Clear(m_redo);
		}

		public void Undo()
		{
			if(CanUndo)
			{
				UndoRedoCommand command = (UndoRedoCommand)m_undo.Pop();
				m_redo.Push(command.Execute());
				command.Dispose();
			}
		}

		public void Redo()
		{
			if(CanRedo)
			{
				UndoRedoCommand command = (UndoRedoCommand)m_redo.Pop();
				m_undo.Push(command.Execute());
				command.Dispose();
			}
		}

		private static void Clear(Stack stack)
		{
			while(stack.Count > 0)
			{
				((UndoRedoCommand)stack.Pop()).Dispose();
			}
		}

		public void Dispose()
		{
			Clear(m_undo);
			Clear(m_redo);
		}
	}
}
