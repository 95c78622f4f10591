/*
 * Static async helpers query and update the member table. Each call opens its own Maria instance,
 * built with the same name, and disposes it before returning. A null id is replaced by an empty
 * string and escaped with MySqlHelper.EscapeString before being placed into the SQL text.
 * Passwords are compared and stored as their Sha256 value.
 */
using torteRio.Connection;
using ConvenientLib.Common.Cryption;
using torteRio.Models;
using MySql.Data.MySqlClient;
using System.Data;
using System.Threading.Tasks;

namespace torteRio.Src.Repository
{
    public class MemberRepository
    {
        /// <summary>
        /// 로그인
        /// </summary>
        /// <param name="id"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        public static async Task<bool> PassLogin(string id, string password)
        {
            // The password is hashed before the query, so the check matches the stored hash, never
            // plain text.
            using (Maria cs = new Maria("cs2002"))
            {
                using(IDataReader dr = await cs.GetReaderAsync($@"
SELECT 1 FROM member
WHERE user_id = '{MySqlHelper.EscapeString(id ?? "")}'
AND user_pass = '{Encrypt.Sha256(password)}'")) 
                { 
                    // Read() returns true if at least one row matched the id and hash, which
                    // counts as a successful login.
                    return dr.Read();
                }
            }
        }

        /// <summary>
        /// 회원 조회
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static async Task<Member?> GetMember(string id)
        {
            using (Maria cs = new Maria("cs2002"))
            {
                using(IDataReader dr = await cs.GetReaderAsync($@"
SELECT * FROM member
WHERE user_id = '{MySqlHelper.EscapeString(id ?? "")}' "))
                {
                    // Only the first matching row is used, and null means no member has that id.
                    if (dr.Read()) { return new Member(dr); }
                }
            }
            return null;
        }

        /// <summary>
        /// 비밀번호 업데이트
        /// </summary>
        /// <param name="id"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        public static async Task UpdatePassword(string id, string password)
        {
            using (Maria cs = new Maria("cs2002"))
            {
                // Setting a new password also sets user_lock to '0' in the same statement.
                await cs.ExecuteAsync($"UPDATE member SET \n  user_pass = '{Encrypt.Sha256(password)}' \n, user_lock = '0'" +
    $"WHERE user_id = '{MySqlHelper.EscapeString(id ?? "")}'");
            }
        }

        /// <summary>
        /// 이름 조회
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static async Task<string?> GetName(string id)
        {
            using (Maria cs = new Maria("cs2002"))
            {
                using(IDataReader dr = await cs.GetReaderAsync($@"
SELECT user_name FROM member
WHERE user_id = '{MySqlHelper.EscapeString(id ?? "")}' "))
                {
                    // Only user_name is selected, so Member is built from a one-column reader. A
                    // found row with a null name gives an empty string, while no row gives null.
                    if (dr.Read()) { return new Member(dr).Name ?? ""; }
                }
            }
            return null;
        }
    }
}
