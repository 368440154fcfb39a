namespace GoogleMobileAds.Api
{
    // Describes the gender of an user.
    public enum Gender
    {
        /// <summary>
        /// Unknown is 0, the default value of an unset Gender field.
        /// </summary>
        Unknown = 0,
        Male = 1,
        Female = 2
    }
}
