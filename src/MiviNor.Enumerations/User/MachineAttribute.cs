using System.CodeDom.Compiler;

//Auto generated

namespace MiviNor.Enumerations.User
{
	[GeneratedCode("Auto Enum from DB Generator", "10")]
	public enum MachineAttribute
	{
		Undefined = 0,
		ComputerModel = 1,
		HddVolumeSerial = 2,
		HddSerial = 3,
		HddVolumeSerialNonWmi = 4,
		CpuId = 5,
		MemoryCapacity = 6,
		VideoControllerDescription = 7,
		MotherboardId = 8,
		MacAddress0NonWmi = 9,
		MacAddress1NonWmi = 10,
		WindowsProductIdNonWmi = 11,
		OperatingSystem = 12,
		BrowserUserAgentHeader = 13,
		MachineName = 14,
		PhysicalMemory = 15,
		VideoController = 16,
		NetworkAdapterId1NonWmi = 17,
		NetworkAdapterId2NonWmi = 18,
		OsInstallNonWmi = 19,
	}
}
