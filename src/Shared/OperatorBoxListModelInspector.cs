using System.Collections.Generic;
using System.Linq.Expressions;

namespace Shared
{
	/// <summary>
    /// This class describes the waves that the operator has availalbe.
    /// Each time that the operator asks for the box list, this object
    /// is loaded with the boxes the operator currently has associated.
    /// </summary>
	public class OperatorBoxListModelInspector : BaseLifecycleModelInspector, IOperatorBoxListModelInspector
	{
	    /// <summary>
	    /// The list is static, so every instance shares the same boxes until Clear or a restore
	    /// replaces them.
	    /// </summary>
	    static List<SmartBox> _boxes;

	    public List<SmartBox> Boxes
	    {
	        get { return _boxes; }
	        set
	        {
	            _boxes = value;
	            RaisePropertyChanged(() => Boxes);
	        }
	    }

	    public override void Clear()
	    {
	        base.Clear();
	        Boxes = null;
	    }

	    /// <summary>
	    /// The save order must match the restore order in OnRestoreState.
	    /// </summary>
	    protected override void OnSaveState(ISerializer serializer, int flags)
	    {
	        serializer.WriteSerializableList(_boxes, flags);
	    }

	    protected override void OnRestoreState(IDeserializer deserializer)
	    {
	        _boxes = deserializer.ReadDeserializableList<SmartBox>();
	    }
	}
}
