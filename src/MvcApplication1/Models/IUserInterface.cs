/*
 * Declares the member-side operations: profile reads and edits, posting and editing questions and
 * comments, one stored balance per user, transaction history and one-way friend links. UserClass
 * implements all of them against a single data context.
 */
using System.Web;
using System.Collections.Generic;

namespace MvcApplication1.Models
{
    public interface IUserInterface
    {
        #region Users

        List<User> unfriendList(int MyId);
        User getUser(int id);
        void updateUser(User obj);
        void placePicture(User obj);
        List<User> getUserList();
        List<UserQuestion> myQuestion(int id);
        #endregion

        #region Question
        void addQuestion(UserQuestion obj);
        UserQuestion getQuestion(int id);
        List<Comment> getComments(int questionId);
        void saveComment(Comment c);
        List<UserQuestion> getAllQuestion();
        string getName(int UserId);
        List<Comment> getAllComments(int id);
        void deleteComment(int id);
        void deleteQuestion(int id);
        void updateQuestion(UserQuestion obj);
        #endregion

        #region Money
        SaveMoney presentMoney(int id);
        void updateMoney(SaveMoney obj);
        /// <summary>
        /// In UserClass addMoney creates the balance row when none exists, while SubMoney throws in
        /// that case.
        /// </summary>
        void addMoney(int id, double m);
        void SubMoney(int id, double m);
        #endregion

        #region Transction
        void addTransction(Transction obj);
        List<Transction> myHistory(int id);
        #endregion

        /// <summary>
        /// Order matters: a link stored as (user, friend) does not answer a query with the two
        /// swapped.
        /// </summary>
        bool checkAlreadyFriend(int user,int friend);

        void addFriend(Firend obj);
        List<Firend> getAllFreinds(int id);
    }
}
