// Stand-in for the control suite's missing SerialPropertyHolder and the owner interfaces that option and
// property holders report their changes to. Written from their callers in 001 and 014.
namespace DevExpress.Web.ASPxDataControls {
	public interface ISerialPropertiesOwner {
		void SerialPropertiesChanged(SerialPropertyHolder serialProperties);
	}
	public interface IOptionsOwner {
		void OptionsChanged(Options options, string optionName);
	}

	/// <summary>A set of string properties kept in view state that tells its owner of each change.</summary>
	[System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
	public class SerialPropertyHolder : StateManager {
		readonly ISerialPropertiesOwner owner;
		public SerialPropertyHolder(ISerialPropertiesOwner owner) { this.owner = owner; }
		protected void Changed() {
			if (owner != null) owner.SerialPropertiesChanged(this);
		}
		/// <summary>Copies the values of another holder; subclasses copy their own properties.</summary>
		public virtual void Assign(SerialPropertyHolder source) { }
		public override string ToString() { return string.Empty; }
	}
}
