using System;

namespace LibActivationClient
{
	/// <summary>
	/// Constant values defined in this classes
	/// \ingroup grp_activation_client
	/// </summary>
	public class Constants
	{
		public const String BASE_URL_TEST = @"https://test1.cardservice.example/RegistrierkasseChip/v1/";  // for Test
		public const String BASE_URL_RZ_TEST = @"https://www.cardservice.example/RegistrierkasseTest/v1/"; // for RZ testing
		public const String BASE_URL_PROD = @"https://www.cardservice.example/RegistrierkasseChip/v1/"; // for RZ Prod
		public const String BASE_PATH = @"c:\ProgramData\SolviDor GmbH\RegistrierkasseChip\";
		public const String LOG_DIR = @"c:\ProgramData\SolviDor GmbH\RegistrierkasseChip\Log";

	}
}
