using System;

namespace org.dorrolio.RetroToolkit.Basic.Data
{
    using System.ComponentModel;
    using System.Collections.Generic;
	using System.Reflection;

	/// <summary>
	/// Compares two items by the value of one property found by name through reflection, in the
	/// given direction.
	/// </summary>
	public class PropertyComparer<T> : IComparer<T>
	{
		private PropertyDescriptor _property;
		private ListSortDirection _direction;
		
		public PropertyComparer(PropertyDescriptor property, ListSortDirection direction)
		{
			_property = property;
			_direction = direction;
		}

		
		#region IComparer<T> Members
        public int Compare(T xWord, T yWord)
		{
			// Get property values
			object xValue = GetPropertyValue(xWord, _property.Name);
			object yValue = GetPropertyValue(yWord, _property.Name);
			
			// Determine sort order
			if (_direction == ListSortDirection.Ascending)
				return CompareAscending(xValue, yValue);
			else
				return CompareDescending(xValue, yValue);
		}

        public bool Equals(T xWord, T yWord)
        {
            // If parameters are the same instance, they are equal
            if (xWord.Equals(yWord))
            {
                return true;
            }

            // We will assume they are never equal
            return false;
        }

        public int GetHashCode(T obj)
        {
            return obj.GetHashCode();
        }
		#endregion

		#region Compare Helper Methods
		
		private int CompareAscending(object xValue, object yValue)
		{
			int result;

			// Missing values sort before present ones
			if (xValue == null || yValue == null)
				return xValue == null ? (yValue == null ? 0 : -1) : 1;

			// If values implement IComparer
			if (xValue is IComparable)
				result = ((IComparable)xValue).CompareTo(yValue);
				
			// If values don't implement IComparer but are equivalent
			else if (xValue.Equals(yValue))
				result = 0;
				
			// Values don't implement IComparer and are not equivalent, so compare as string values
			else 
				result = xValue.ToString().CompareTo(yValue.ToString());
			
			// Return result
			return result;
		}
		
		private int CompareDescending(object xValue, object yValue)
		{
			// Return result adjusted for ascending or descending sort order ie
			// multiplied by 1 for ascending or -1 for descending
			return CompareAscending(xValue, yValue) * -1;
		}
		#endregion



        private object GetPropertyValue(T value, string property)
        {
            // The property is looked up on the runtime type, so a name not declared on it gives a
            // null PropertyInfo.
            PropertyInfo propertyInfo = value.GetType().GetProperty(property);
            return propertyInfo.GetValue(value, null);
        }
		
	}
}
