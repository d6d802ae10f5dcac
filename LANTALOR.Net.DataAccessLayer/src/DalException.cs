/*
 * Exception type for the data access layer, passing message and inner exception to Exception.
 */
using System;

namespace LANTALOR.Net.DataAccessLayer
{
	public class DalException : Exception
	{
		public DalException()
		{
		}

		public DalException( string message )
			: base( message )
		{
		}

		public DalException( string message, Exception inner )
			: base( message, inner )
		{
		}
	}
}
