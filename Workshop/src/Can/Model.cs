/*
 * Plain data holders for vehicle makers and their models; each model points back to its maker
 * through ManufacturerId and carries CAN bus settings as byte-sized enums, plus integer parameters
 * and a ratio array.
 */
using System.Collections.Generic;

namespace Workshop.Can
{
	/* Содержит информацию о производителе */
	public class Manufacturer
	{
		public int Id { get; set; }
		public string Name { get; set; }
		public List<Model> Models { get; set; }
	}

    /* Содержит информацию о спецификациях ТС */
    public class Model
	{
		public enum eInterval_TCO1 : byte
		{
			_20mS,
			_50mS
		}

		/// <summary>
		/// Members take implicit values from 0 upward in declared order, so CAN_SPEED_1000 is
		/// stored as the byte 3.
		/// </summary>
		public enum eCAN_SPEED : byte
		{
			CAN_SPEED_125,
			CAN_SPEED_250,
			CAN_SPEED_500,
			CAN_SPEED_1000
		}

		public enum eCANIdentifier : byte
		{
			CANIdentifier_Standard,
			CANIdentifier_Extended
		}

		public int Id { get; set; }
		public string Name { get; set; }
		public int ManufacturerId { get; set; }

		public int TCO1priority { get; set; }
		public int TCO1variant { get; set; }
		public eInterval_TCO1 TCO1period { get; set; }
		public int DiagVar { get; set; }
		public eCAN_SPEED CanSpeed { get; set; }
		public eCANIdentifier Protocol { get; set; }
		public int[] SpeedRatioPrimaryShaft { get; set; }
	}
}
