/*
 * Holds the state of one operator box: its id, its live weight and its live image. Each setter
 * raises a property-changed notification, and the three values are saved and restored as a fixed
 * sequence.
 */
using System.Linq.Expressions;

namespace Shared
{
	public class OperatorBoxModelInspector : BaseLifecycleModelInspector, IOperatorBoxModelInspector
	{
		long _boxId;
        public long BoxId {
        	get
        	{
              return _boxId;
        	}
        	set
        	{
                _boxId = value;
                RaisePropertyChanged(() => BoxId);
            }
        }

		double _liveWeight;
		public double LiveWeight
        {
        	get
        	{
              return _liveWeight;
        	}
        	set
        	{
                _liveWeight = value;
                RaisePropertyChanged(() => LiveWeight);
            }
        }

		byte[] _liveImage;
		public byte[] LiveImage
		{
			get
			{
				return _liveImage;
			}
			set
			{
				_liveImage = value;
				RaisePropertyChanged(() => LiveImage);
			}
		}

		public override void Clear()
		{
			base.Clear();
            _liveWeight = 0;
            _liveImage = null;
            // After Clear, BoxId is -1, and callers that format it send "-1" as the box id.
            _boxId = -1;
		}

	    protected override void OnSaveState(ISerializer serializer, int flags)
	    {
		    // The write order (long, double, byte array) must match the read order in
		    // OnRestoreState, or the values will come back misaligned.
		    serializer.WriteLong(_boxId);
	        serializer.WriteDouble(_liveWeight);
		    serializer.WriteByteArray(_liveImage);
	    }

	    protected override void OnRestoreState(IDeserializer deserializer)
	    {
		    _boxId = deserializer.ReadLong();
		    _liveWeight = deserializer.ReadDouble();
		    _liveImage = deserializer.ReadByteArray();
	    }
    }
}
