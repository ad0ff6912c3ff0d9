/*
 * Adds no members to BadRequest, giving FinishUpload responses their own type.
 */
namespace IxraVo.JPK.Entities.FinishUpload
{
    public class FinishUploadResponseBadRequest : BadRequest
    {
    }
}
