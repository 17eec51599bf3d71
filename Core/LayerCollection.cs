using System.Collections;

namespace Bradanor.SA.Core
{
	/// <summary>
	/// Layers in painting order: index 0 is at the bottom, the last one on top.
	/// </summary>
	public class LayerCollection : CollectionBase
	{
		public Layer this[int index]
		{
			get
			{
				return (Layer)InnerList[index];
			}
		}

		public int Add(Layer layer)
		{
			return InnerList.Add(layer);
		}

		public void Remove(Layer layer)
		{
			InnerList.Remove(layer);
		}

		public bool Contains(Layer layer)
		{
			return InnerList.Contains(layer);
		}

		public int IndexOf(Layer layer)
		{
			return InnerList.IndexOf(layer);
		}

		/// <summary>
		/// Moves the layer to the index; nothing happens for a layer that is not in the list.
		/// </summary>
		public void Move(Layer layer, int index)
		{
			if(InnerList.Contains(layer))
			{
				InnerList.Remove(layer);
				InnerList.Insert(index, layer);
			}
		}
	}
}
