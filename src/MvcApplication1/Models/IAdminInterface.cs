/*
 * Declares the admin-side operations over users, questions, comments, balances and transactions.
 * UserClass implements it together with IUserInterface, so members declared by both share one
 * implementation and most of the rest forward to their member-side twins.
 */
using System.Web;
using System.Collections.Generic;

namespace MvcApplication1.Models
{
    public interface IAdminInterface
    {
        #region Question
        void updateQuestion(UserQuestion obj);
        string getUserName(int id);
        void deleteQuestion(int id);
        #endregion

        #region User
        User getUser(int id);
        /// <summary>
        /// Looks up by the Username property, not Name; UserClass returns null when no user
        /// matches.
        /// </summary>
        User getUser(string UserName);
        void updateUser(User obj);
        List<User> getUserList();
        void placePicture(User obj);
        bool deleteUser(int id);
        #endregion

        #region Comments
        UserQuestion getQuestion(int id);
        List<Comment> getComments(int id);
        void addComment(Comment obj);
        List<UserQuestion> getAllQuestion();
        void saveQuestion(UserQuestion q);
        #endregion

        #region Money
        List<SaveMoney> getAllMoney();
        SaveMoney getMoneyOfUser(int id);
        void UpdateMoney(SaveMoney obj);
        void deleteComment(int id);
        List<Transction> getAllTransction();
        List<UserQuestion> myQuestion(int id);
        List<Comment> getAllComments(int id);
        #endregion
    }
}
