/*
 * Event record with a type string, an argument table and an optional target. Every constructor
 * leaves the argument table non-null, and ToString prints the type followed by the target, or
 * "null" when there is none.
 */
using System.Collections;

namespace Assets.Scripts.Core
{
	public class BaseEvent
	{
		protected Hashtable _arguments;
		protected string 	_type;
		protected object 	_current_target;
		
		public BaseEvent(string type)
		{
			this.type = type;
			
			if (this._arguments == null) 
			{
				this._arguments = new Hashtable();	
			}
		}
		
		public BaseEvent(string type, Hashtable args)
		{
			this.type = type;
			this._arguments = args;
			
			if (this._arguments == null) 
			{
				this._arguments = new Hashtable();	
			}
		}
		
		public BaseEvent(string type, Hashtable args, object target )
		{
			this.type = type;
			this._arguments = args;
			this._current_target = target;
			
			if (this._arguments == null) 
			{
				this._arguments = new Hashtable();	
			}
		}
		
		public Hashtable arguments
		{
			get { return _arguments; }
			set { _arguments = value; }
		}
		
		public object currentTarget
		{
			get { return _current_target; }
			set { _current_target = value; }
		}
		
		public string type
		{
			get { return _type; }
			set { _type = value; }
		}
		
		public BaseEvent Clone()
		{
			// The clone shares the same Hashtable object and leaves the target null.
			return new BaseEvent(_type, _arguments);
		}
		
		public override string ToString()
		{
			string _target;
			
			if (_current_target == null) {
				_target = "null";
			} else {
				_target = _current_target.ToString();
			}
			
			return _type + " [ " +  _target + "]";
		}
	}	
}
