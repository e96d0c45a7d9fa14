using System;
using RalviRio.Common.Types;
using RalviRio.Core;

/// <summary>
/// The edition and environment of the running client.
/// </summary>
internal static class ProductInfo
{
    public static RuntimeEnvironment Environment;

    public static ProductType ProductType;

    public static string LicenseID;

    /// <summary>
    /// The installation's unique ID, read from the archive once logged on.
    /// </summary>
    public static Func<string> UniqueID;

    /// <summary>
    /// The branding name, from the file RalviRio.Branding.txt beside the program when there is one.
    /// </summary>
    public static string BrandName = "RalviRio";

    public static bool IsWhitelabel
    {
        get { return BrandName != "RalviRio"; }
    }

    public static void MaybeLoadClientBranding()
    {
        string file = System.IO.Path.Combine(MSEnv.AppDir ?? ".", "RalviRio.Branding.txt");
        if (System.IO.File.Exists(file))
            BrandName = System.IO.File.ReadAllText(file).Trim();
    }

    /// <summary>
    /// The name of the brand's mail gateway, which hands mail to the archive.
    /// </summary>
    public static string GetGatewayName()
    {
        return BrandName + " Gateway";
    }

    public static string GetFullClientName()
    {
        return GetFullAppName(false) + " Client";
    }

    public static string GetFullAppName(bool withVersion)
    {
        string name = BrandName + (ProductType == ProductType.Home ? " Home" : "");
        return withVersion ? name + " " + MSEnv.AppVersion : name;
    }
}
