using UnityEngine;

namespace Kayac.Lobi.SDK
{
    /// <summary>
    /// This enum represents the status code of API result.
    /// </summary>

    public enum APIStatusCode
    {

        /// <summary>
        /// Success status code.
        /// </summary>

        Success = 0,

        /// <summary>
        /// Network error status code.
        /// </summary>

        NetworkError = 100,

        /// <summary>
        /// Internal server error status code.
        /// </summary>

        ResponseError = 101,

        /// <summary>
        /// Invalid application id status code.
        /// </summary>

        FatalError = 102,
    }







}
